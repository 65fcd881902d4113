// Stand-in for Unity's engine, which is not rebuilt here: only the members that src/, the other stand-ins and the example call.
// There is no clock, no renderer and no sound: the example plays the engine's part by calling SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class SerializeField : Attribute
	{
	}

	public class PlayerPrefsException : Exception
	{
	}

	public record struct Color(float r, float g, float b, float a = 1f)
	{
		public static Color white => new Color(1f, 1f, 1f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color black => new Color(0f, 0f, 0f);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			return prefs.TryGetValue(key, out string value) ? value : "";
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}
	}

	// Data files are the game's assembly's embedded resources; art and sound are blank placeholders named by their path.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			T asset = new T();
			asset.name = path;
			Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(path);
			if(asset is TextAsset && stream != null)
				(asset as TextAsset).text = new StreamReader(stream).ReadToEnd();
			return asset;
		}
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// Calls the method of that name on each component, as the engine calls Awake, Start and Update.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if(method != null)
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		public List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add(this);
		}

		public Transform Find(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}

		public void SetSiblingIndex(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(index, this);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	// Records the clip it is given; nothing is heard.
	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
		public float fillAmount = 1f;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
