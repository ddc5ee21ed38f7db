// The stand-in engine's own runtime (not a Unity type): the object lists, the message calls of
// the lifecycle, the frame, deferred destruction, and the copy that Instantiate makes, all
// written from the engine's documented behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();

        internal static int frameCount;
        internal static double time;
        internal static int deferAwake;
        internal static int pendingScene = -1;
        internal static readonly List<Action> scenes = new List<Action>();

        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static void Register(Component c)
        {
            components.Add(c);
        }

        // -- messages

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>
        /// The method of that name on the class, else on the nearest base class that declares one,
        /// private ones included.
        /// </summary>
        static MethodInfo FindMessage(Type type, string message)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messageCache.TryGetValue(type, out byName))
                messageCache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(message, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == message && m.GetParameters().Length <= 1 && !m.IsAbstract)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            byName[message] = found;
            return found;
        }

        internal static void SendMessage(Component c, string message, object argument)
        {
            if (!(c is MonoBehaviour))
                return;
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // -- lifecycle

        internal static void Awake(Component c)
        {
            if (c.awoken || c.destroyed || deferAwake > 0)
                return;
            c.awoken = true;
            SendMessage(c, "Awake", null);
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (deferAwake > 0 || !go.activeInHierarchy)
                return;
            foreach (Component c in go.componentList.ToArray())
                Awake(c);
            foreach (Transform child in go.transform.children.ToArray())
                AwakeHierarchy(child.gameObject);
        }

        /// <summary>
        /// Runs build with Awake held back, then wakes every component it made, in the order they
        /// were made, as a scene's objects wake once the whole scene is loaded.
        /// </summary>
        internal static void Build(Action build)
        {
            int first = components.Count;
            deferAwake++;
            try
            {
                build();
            }
            finally
            {
                deferAwake--;
            }
            if (deferAwake > 0)
                return;
            foreach (Component c in components.GetRange(first, components.Count - first))
            {
                if (c.gameObject.activeInHierarchy)
                    Awake(c);
            }
        }

        static bool Runs(Component c)
        {
            Behaviour b = c as Behaviour;
            return b != null && !c.destroyed && c.awoken && b.enabled && c.gameObject.activeInHierarchy;
        }

        static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour && !c.started && Runs(c))
                    {
                        c.started = true;
                        any = true;
                        SendMessage(c, "Start", null);
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && c.started && Runs(c))
                    SendMessage(c, message, null);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.Ready())
                {
                    try
                    {
                        co.Step();
                    }
                    catch (Exception e)
                    {
                        co.done = true;
                        Debug.LogException(e);
                    }
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Frame()
        {
            time = frameCount * (double)FrameTime;
            StartPending();
            // FixedUpdate and the physics step run exactly once per frame here, with a fixed step
            // of 1/60 s. Unity runs them on its own fixed timestep (0.02 s by default), which can
            // mean zero or several times in one frame.
            Broadcast("FixedUpdate");
            Physics2D.Step(FrameTime);
            StartPending();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            ProcessDestroys();
            Input.EndFrame();
            frameCount++;
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadSceneNow(index);
            }
        }

        // -- scenes

        static void LoadSceneNow(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings");
                return;
            }
            GameObject[] all = gameObjects.ToArray();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                GameObject go = all[i];
                if (!go.destroyed && (object)go.transform.parent == null && !go.isAsset && !go.dontDestroyOnLoad)
                    DestroyNow(go, true);
            }
            Purge();
            Build(scenes[index]);
        }

        internal static void Clear()
        {
            foreach (GameObject go in gameObjects)
                go.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            gameObjects.Clear();
            components.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            frameCount = 0;
            time = 0;
            pendingScene = -1;
            deferAwake = 0;
        }

        // -- destruction

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj != null && !pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch)
                    DestroyNow(obj, true);
            }
            Purge();
        }

        static void Purge()
        {
            gameObjects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object obj, bool sendMessages)
        {
            if ((object)obj == null || obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                if ((object)go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                DestroyHierarchy(go, sendMessages);
            }
            else if (c != null)
            {
                // Destroying a Transform is silently ignored here, whereas Unity refuses it and
                // logs an error.
                if (c is Transform)
                    return;
                if (sendMessages && c.awoken)
                    SendMessage(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.componentList.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyHierarchy(GameObject go, bool sendMessages)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyHierarchy(child.gameObject, sendMessages);
            // Only OnDestroy is sent here. Unity first sends OnDisable to each component that was
            // enabled and active, then sends OnDestroy.
            if (sendMessages)
            {
                foreach (Component c in go.componentList.ToArray())
                {
                    if (c.awoken)
                        SendMessage(c, "OnDestroy", null);
                }
            }
            foreach (Component c in go.componentList)
                c.destroyed = true;
            go.destroyed = true;
        }

        // -- serialized fields

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (fieldCache.TryGetValue(type, out fields))
                return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    if (IsSerializable(f.FieldType))
                        fields.Add(f);
                }
            }
            fieldCache[type] = fields;
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // Nested containers such as int[][] or List<List<int>> count as serializable here.
            // Unity's serializer does not serialize jagged arrays or nested lists.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static bool IsSerializableClass(Type t)
        {
            return !t.IsValueType && !t.IsAbstract && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        /// <summary>
        /// As the engine's serializer does for a new component: a serialized string, list, array
        /// or serializable class field left null gets an empty value.
        /// </summary>
        internal static void InitSerializedDefaults(object target, int depth)
        {
            // Fields of serializable classes are filled in only down to depth 7 here, while
            // Unity's serializer goes down to a depth limit of 10.
            if (depth > 7)
                return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value != null)
                {
                    if (IsSerializableClass(t))
                        InitSerializedDefaults(value, depth + 1);
                    continue;
                }
                if (t == typeof(string))
                    f.SetValue(target, string.Empty);
                else if (t.IsArray)
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object created = Activator.CreateInstance(t, true);
                    InitSerializedDefaults(created, depth + 1);
                    f.SetValue(target, created);
                }
            }
        }

        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
        }

        /// <summary>
        /// A reference to an object inside the copied hierarchy points at its copy, any other stays;
        /// lists, arrays and serializable classes are copied element by element.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string))
                return value;
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth > 7 || !IsSerializable(t))
                return null;
            object created = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in SerializedFields(t))
                f.SetValue(created, CopyValue(f.GetValue(value), map, depth + 1));
            return created;
        }

        /// <summary>
        /// Copies a whole hierarchy as a prefab instance is made; the copy wakes once it is whole.
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component[]> made = new List<Component[]>();
            GameObject copy = CopyObjects(original, null, map, made);
            foreach (Component[] pair in made)
                CopySerializedFields(pair[0], pair[1], map);
            copy.name = original.name + " (Clone)";
            copy.transform.localPos = original.transform.position;
            copy.transform.localRot = original.transform.rotation;
            copy.transform.localScl = original.transform.localScale;
            AwakeHierarchy(copy);
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component[]> made)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            Transform t = copy.transform;
            t.localPos = source.transform.localPos;
            t.localRot = source.transform.localRot;
            t.localScl = source.transform.localScl;
            if ((object)parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            map[source.transform] = t;
            foreach (Component c in source.componentList)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.componentList.Add(cc);
                Register(cc);
                map[c] = cc;
                made.Add(new Component[] { c, cc });
            }
            foreach (Transform child in source.transform.children)
                CopyObjects(child.gameObject, t, map, made);
            return copy;
        }
    }
}
