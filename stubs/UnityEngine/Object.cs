// Stand-in for the Unity engine: objects, components, the hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool vivoA = !ReferenceEquals(a, null) && !a.destroyed, vivoB = !ReferenceEquals(b, null) && !b.destroyed;
            return vivoA && vivoB ? ReferenceEquals(a, b) : vivoA == vivoB;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the whole hierarchy; references inside it point at the copies, serialized values
        /// and lists are copied, runtime listeners are not.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject origen = original as GameObject ?? ((Component)(Object)original).gameObject;
            var mapa = new Dictionary<Object, Object>();
            Engine.suspendAwake++;
            GameObject copia = CopiarArbol(origen, mapa);
            foreach (var par in mapa)
                if (par.Key is Component c)
                    CopiarCampos(c, par.Value, c.GetType(), mapa);
            copia.name = origen.name + "(Clone)";
            copia.transform.SetParent(parent);
            Engine.suspendAwake--;
            Engine.Awaken(copia);
            return (T)mapa[original];
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; a component passed here stays attached, unlike Unity,
            // which removes that component at the end of the frame.
            if (obj is GameObject go) Engine.toDestroy.Add(go);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        static GameObject CopiarArbol(GameObject origen, Dictionary<Object, Object> mapa)
        {
            var copia = new GameObject(origen.name, origen.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copia.active = origen.activeSelf;
            mapa[origen] = copia;
            foreach (Component c in origen.components)
                mapa[c] = c is Transform ? copia.transform : copia.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform hijo in origen.transform.children)
                CopiarArbol(hijo.gameObject, mapa).transform.SetParent(copia.transform);
            return copia;
        }

        // Unity's serialization rule: public fields and [SerializeField] ones, not [NonSerialized].
        static void CopiarCampos(object origen, object destino, Type tipo, Dictionary<Object, Object> mapa)
        {
            for (; tipo != null && tipo != typeof(Component) && tipo != typeof(object); tipo = tipo.BaseType)
                foreach (FieldInfo f in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(destino, CopiarValor(f.GetValue(origen), mapa));
        }

        static object CopiarValor(object valor, Dictionary<Object, Object> mapa)
        {
            if (valor is Object o) return mapa.TryGetValue(o, out Object copia) ? copia : o;
            if (valor == null || valor is string || valor.GetType().IsValueType) return valor;
            if (valor is IList lista)
            {
                // An array field also lands here; arrays have no parameterless constructor and a
                // fixed size, so this throws where Unity copies the array.
                var nueva = (IList)Activator.CreateInstance(valor.GetType());
                foreach (object e in lista) nueva.Add(CopiarValor(e, mapa));
                return nueva;
            }
            // An object of a class without [Serializable] is shared by reference with the clone
            // here, whereas Unity does not serialize such a field, so the clone keeps what its own
            // construction gave it.
            if (!valor.GetType().IsSerializable) return valor;
            object objeto = valor.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(valor.GetType(), true) : RuntimeHelpers.GetUninitializedObject(valor.GetType());
            CopiarCampos(valor, objeto, valor.GetType(), mapa);
            return objeto;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }

        /// <summary>
        /// A new object is a root of the current scene; pass typeof(RectTransform) for a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.roots.Add(transform);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only the flag changes and Awake may follow; no OnEnable or OnDisable message is
            // sent, unlike Unity.
            active = value;
            Engine.Awaken(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (!Application.isPlaying && c is MonoBehaviour mb) Engine.Send(mb, "Reset");
            Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Searches inactive children too.
        public T GetComponentInChildren<T>()
        {
            // Unlike Unity's GetComponentInChildren without includeInactive, an inactive object or
            // child is not skipped here.
            T propio = GetComponent<T>();
            if (propio != null) return propio;
            foreach (Transform hijo in transform.children)
            {
                T encontrado = hijo.gameObject.GetComponentInChildren<T>();
                if (encontrado != null) return encontrado;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform padre;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return padre; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform nuevo)
        {
            // Local position, rotation and scale stay as they were, as with worldPositionStays
            // false in Unity, whose one-argument SetParent keeps the world position instead.
            if (nuevo == padre) return;
            (padre == null ? Engine.roots : padre.children).Remove(this);
            padre = nuevo;
            (padre == null ? Engine.roots : padre.children).Add(this);
            Engine.Awaken(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> hermanos = padre == null ? Engine.roots : padre.children;
            hermanos.Remove(this);
            hermanos.Insert(Math.Min(index, hermanos.Count), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string parte in path.Split('/'))
                if ((t = t.children.FirstOrDefault(h => h.name == parte)) == null) return null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }
}
