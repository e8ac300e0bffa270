// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which no registry serves: only the members
// that the game calls, plus what the engine does out of sight for the host (Engine): the frame loop, the
// Invoke timers in game time, key presses and scene loading. Nothing is rendered and no physics runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> sounds = new List<string>();
		public static KeyCode key_down;
		public static Action<int> build_scene;
		internal static List<Invocation> invokes = new List<Invocation>();

		public static void Frame(float seconds)
		{
			Time.time += seconds * Time.timeScale;
			foreach (GameObject game_object in scene.ToArray())
			{
				foreach (Component component in game_object.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.enabled && game_object.activeSelf && scene.Contains(game_object))
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							behaviour.Call("Start");
						}
						behaviour.Call("Update");
					}
				}
			}
			List<Invocation> due = invokes.FindAll(invocation => invocation.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation invocation in due)
			{
				if (invokes.Contains(invocation))
				{
					if (invocation.rate > 0)
					{
						invocation.due += invocation.rate;
					}else{
						invokes.Remove(invocation);
					}
					invocation.target.Call(invocation.method);
				}
			}
			key_down = KeyCode.None;
		}
	}

	class Invocation
	{
		public MonoBehaviour target;
		public string method;
		public float due;
		public float rate;
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Here only null is false; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// This is the same as activeSelf because no object has a parent here; Unity also requires
		/// every parent to be active.
		/// </summary>
		public bool activeInHierarchy { get { return activeSelf; } }

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}
		public void SetActive(bool value)
		{
			activeSelf = value;
		}
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			component.Call("Awake");
			return component;
		}
		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(component => component is T);
		}
		public static GameObject Find(string name)
		{
			// Only an exact whole name matches here; Unity also accepts a path with slashes.
			return Engine.scene.Find(game_object => game_object.name == name && game_object.activeSelf);
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
		// There is no hierarchy of children here, so a broadcast reaches this object's components;
		// the game only sends with DontRequireReceiver, so a component without the method is passed over.
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				component.Call(methodName);
			}
		}
		internal void Call(string method)
		{
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Camera : Behaviour
	{
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float length;
	}

	// One layer of clips: playing one stops the other, and a clip plays for its length in game time.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float started;

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { length = length };
		}
		public void Play(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}
		public void Play(string animation, PlayMode mode)
		{
			// The mode is ignored and any started clip replaces the one playing, unlike Unity,
			// where StopSameLayer leaves clips on other layers playing.
			playing = animation;
			started = Time.time;
		}
		public bool IsPlaying(string name)
		{
			return name == playing && (Time.time - started) * states[name].speed < states[name].length;
		}
	}

	// The speakers are the host's list of the sounds played.
	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Engine.sounds.Add(gameObject.name);
		}
		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}
		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}
		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object value) && value is string text ? text : "";
		}
		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return key == Engine.key_down;
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index)
		{
			// Here the scene is replaced at once, inside the call, unlike Unity, where the load
			// completes on the next frame.
			Engine.scene.Clear();
			Engine.invokes.Clear();
			loadedLevel = index;
			Engine.build_scene(index);
		}
	}

	// Nothing here starts a coroutine, so nothing waits on it.
	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Image : Behaviour
	{
	}
}
