// Stand-in for Unity's serialized prefabs and scenes: reads the plain prefab form (README.md, "The
// plain prefab form"): one line a node (path, tag, active state, components by type name), then its
// inspector values and its clips' animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        static Dictionary<string, Type> types;

        static Type TypeNamed(string name)
        {
            if (types != null && !types.ContainsKey(name)) types = null;
            types ??= AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            return types.TryGetValue(name, out var t) ? t : throw new InvalidDataException("No component type named " + name);
        }

        internal static GameObject Read(string file, bool asset)
        {
            var nodes = new Dictionary<string, GameObject>();
            var values = new List<(GameObject node, string type, string field, string value)>();
            GameObject node = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (char.IsWhiteSpace(raw[0]))
                {
                    if (line.StartsWith("@")) { (node.animationEvents ??= new List<string[]>()).Add(line.Substring(1).Split(' ', StringSplitOptions.RemoveEmptyEntries)); continue; }
                    int eq = line.IndexOf('='), dot = line.IndexOf('.');
                    values.Add((node, line.Substring(0, dot).Trim(), line.Substring(dot + 1, eq - dot - 1).Trim(), line.Substring(eq + 1).Trim()));
                    continue;
                }
                var colon = line.IndexOf(':');
                var head = (colon < 0 ? line : line.Substring(0, colon)).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string path = head[0];
                int slash = path.LastIndexOf('/');
                node = new GameObject(path == "." ? Path.GetFileNameWithoutExtension(file) : path.Substring(slash + 1), asset);
                if (path != ".")
                {
                    var parent = nodes[slash < 0 ? "." : path.Substring(0, slash)].transform;
                    node.transform._parent = parent;
                    parent.children.Add(node.transform);
                }
                foreach (var flag in head.Skip(1))
                    if (flag == "off") node.active = false;
                    else if (flag.StartsWith("tag=")) node.tag = flag.Substring(4);
                if (colon >= 0)
                    foreach (var name in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var c = (Component)Activator.CreateInstance(TypeNamed(name), true);
                        c.gameObject = node;
                        node.components.Add(c);
                    }
                nodes[path] = node;
            }
            foreach (var (n, type, field, value) in values)
            {
                var target = type == "Transform" ? n.transform : n.GetComponent(TypeNamed(type)) ?? throw new InvalidDataException($"{n.name} has no {type}");
                const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = null;
                PropertyInfo p = null;
                for (var t = target.GetType(); t != null && f == null && p == null; t = t.BaseType)
                {
                    f = t.GetField(field, any | BindingFlags.DeclaredOnly);
                    p = f == null ? t.GetProperty(field, any | BindingFlags.DeclaredOnly) : null;
                }
                if (f == null && p == null) throw new InvalidDataException($"{type} has no field {field}");
                var v = Parse(f?.FieldType ?? p.PropertyType, value, nodes);
                if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
            }
            return nodes["."];
        }

        static object Parse(Type type, string s, Dictionary<string, GameObject> nodes)
        {
            var inv = CultureInfo.InvariantCulture;
            float[] F() => s.Split(',').Select(x => float.Parse(x.Trim(), inv)).ToArray();
            if (type == typeof(string)) return s;
            if (type == typeof(int)) return int.Parse(s, inv);
            if (type == typeof(float)) return float.Parse(s, inv);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(Vector2)) { var a = F(); return new Vector2(a[0], a[1]); }
            if (type == typeof(Vector3)) { var a = F(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
            if (type == typeof(Color)) { var a = F(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
            if (type == typeof(GameObject)) return nodes[s];
            if (typeof(Component).IsAssignableFrom(type)) return nodes[s].GetComponent(type) ?? throw new InvalidDataException($"{s} has no {type.Name}");
            if (typeof(Object).IsAssignableFrom(type))
                return Resources.Load(s, type) ?? throw new InvalidDataException("No resource " + s);
            var item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            var items = s.Split(';').Select(x => x.Trim()).Where(x => x.Length > 0).Select(x => Parse(item, x, nodes)).ToList();
            if (type.IsArray) { var arr = Array.CreateInstance(item, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
            var list = (IList)Activator.CreateInstance(type);
            foreach (var x in items) list.Add(x);
            return list;
        }
    }
}
