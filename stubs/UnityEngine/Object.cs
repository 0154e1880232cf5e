// Stand-in for Unity (not the engine): the objects, components and behaviours the game's scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		/// <summary>An active copy of a GameObject, with copies of its components, put into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Where(c => !(c is Transform)))
				copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		// A destroyed object compares equal to null, as in Unity.
		static bool Missing(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Missing(a) || Missing(b) ? Missing(a) && Missing(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>The first active object in the scene with the tag, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }
	}

	/// <summary>Position and rotation in world space; there are no parents.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z) { rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z); }
	}

	/// <summary>No physics: velocity is only kept, position is the transform's.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	/// <summary>Keeps the name of the clip playing, null when stopped.</summary>
	public class Animation : Behaviour
	{
		public string clip { get; private set; }
		public void CrossFade(string animation, float fadeLength) { clip = animation; }
		public void Stop() { clip = null; }
	}

	/// <summary>A blank placeholder with a name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
