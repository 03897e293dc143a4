// Stand-in for UnityEngine.GameObject; every live one is in the world that the frame loop runs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject gameObject {
			get { return this; }
		}

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// The first component of that type or of a subclass of it.
		/// </summary>
		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName) {
			Send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, new object[] { value });
		}

		/// <summary>
		/// Calls the method on each component that has it, as a coroutine where it returns
		/// IEnumerator.
		/// </summary>
		void Send(string methodName, object[] args) {
			bool received = false;
			foreach (Component c in components.ToArray()) received |= c.Call(methodName, args);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			return all.Find(go => go.name == name);
		}
	}
}
