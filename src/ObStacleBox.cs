/*
 * Forwards InitGame and kill calls to every active ObstacleBasic among its children, so a single
 * call starts or stops the movement of a whole obstacle group; inactive children are skipped
 * because GetComponentsInChildren is called without includeInactive.
 */
using UnityEngine;



    public class ObStacleBox : MonoBehaviour
    {
        void Start()
        {

        }


        void Update()
        {

        }
  
        public void InitGame()
        {
          
            ObstacleBasic[] Child= transform.GetComponentsInChildren<ObstacleBasic>();
            for (int i = 0; i < Child.Length; i++)
            {
                Child[i].InitGame();
            }
        }

        public void DOkill()
        {
            ObstacleBasic[] Child = transform.GetComponentsInChildren<ObstacleBasic>();
            for (int i = 0; i < Child.Length; i++)
            {
                Child[i].DOKill();
            }
        }
    }
