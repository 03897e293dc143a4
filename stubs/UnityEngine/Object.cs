// Stand-in for UnityEngine.Object: a name, alive until destroyed, and Destroy and Instantiate.
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Destroys a GameObject and its components; their coroutines stop.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject go = (GameObject)o;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.destroyed = true;
			go.destroyed = true;
			GameObject.all.Remove(go);
		}

		/// <summary>
		/// A copy named "NAME(Clone)" with copies of the original's components; a reference from one
		/// of them to another points at the copy, as in Unity.
		/// </summary>
		public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.localScale = original.transform.localScale;
			copy.transform.position = position;
			foreach (Component c in original.components) copy.components.Add(c.CopyTo(copy));
			foreach (Component c in copy.components)
				foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (field.GetValue(c) is Component target && original.components.Contains(target))
						field.SetValue(c, copy.components[original.components.IndexOf(target)]);
			return copy;
		}
	}
}
