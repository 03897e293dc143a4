// Stand-in for UnityEngine.Component: a part of a GameObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		/// <summary>
		/// Its own GameObject first, then its children, depth first.
		/// </summary>
		public Component GetComponentInChildren(Type type) {
			Component found = GetComponent(type);
			foreach (GameObject child in GameObject.all.ToArray())
				if (!found && child.transform.parent == transform) found = child.transform.GetComponentInChildren(type);
			return found;
		}

		internal Component CopyTo(GameObject go) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}

		/// <summary>
		/// Calls the method of that name whose parameters take the arguments (a number is converted
		/// to the parameter's number type), as a coroutine where it returns IEnumerator. False when
		/// there is none.
		/// </summary>
		internal bool Call(string methodName, object[] args) {
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || parameters.Length != args.Length) continue;
				object[] passed = (object[])args.Clone();
				if (args.Length == 1 && !parameters[0].ParameterType.IsInstanceOfType(args[0])) {
					if (!(args[0] is IConvertible && parameters[0].ParameterType.IsPrimitive)) continue;
					passed[0] = Convert.ChangeType(args[0], parameters[0].ParameterType);
				}
				IEnumerator routine = method.Invoke(this, passed) as IEnumerator;
				if (routine != null) ((MonoBehaviour)this).StartCoroutine(routine);
				return true;
			}
			return false;
		}
	}
}
