// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// code and the start call. There is no renderer, speaker or physics engine; the start plays Unity's
// part, builds the objects, sets Time and Input and calls the scripts' methods through SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool(Object objeto){
			return objeto != null;
		}

		// A destroyed GameObject is inactive and gone from the scene.
		public static void Destroy(Object objeto){
			GameObject gameObject = objeto as GameObject;
			if(gameObject != null){
				gameObject.SetActive(false);
				GameObject.escena.Remove(gameObject);
			}
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> escena = new List<GameObject>();
		internal List<Component> componentes = new List<Component>();
		public string tag;
		public int layer;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			escena.Add(this);
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public static GameObject Find(string name){
			return escena.Find(objeto => objeto.activeSelf && objeto.name == name);
		}

		public T GetComponent<T>() where T : Component {
			return (T)componentes.Find(componente => componente is T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T componente = new T();
			componente.gameObject = this;
			componentes.Add(componente);
			return componente;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		// Calls the method of that name, private ones too, on each MonoBehaviour of an active object,
		// with the value when the method takes one.
		public void SendMessage(string methodName, object value){
			if(!gameObject.activeSelf)
				return;
			foreach(Component componente in gameObject.componentes){
				MethodInfo metodo = componente.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(componente is MonoBehaviour && metodo != null)
					metodo.Invoke(componente, metodo.GetParameters().Length == 0 ? null : new object[]{ value });
			}
		}
	}

	public class MonoBehaviour : Component {}

	public class Collider2D : Component {}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Material {
		public Color color;
	}

	public class SpriteRenderer : Component {
		public Material material = new Material();
	}

	public class Animator : Component {
		private Dictionary<string, bool> valores = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			valores[name] = value;
		}

		public bool GetBool(string name){
			return valores.ContainsKey(name) && valores[name];
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		// One physics step of a unit mass.
		public void AddForce(Vector2 force){
			velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
		}
	}

	public class AudioClip : Object {}

	// There is no speaker: a sound is its clip's name on the console.
	public class AudioSource : Component {
		public AudioClip clip;

		public void Play(){
			PlayClipAtPoint(clip, transform.position);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			Console.WriteLine("sonido: " + clip.name);
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mascara){
			return mascara.value;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask){
			foreach(GameObject objeto in GameObject.escena){
				Collider2D collider = objeto.GetComponent<Collider2D>();
				float dx = objeto.transform.position.x - point.x;
				float dy = objeto.transform.position.y - point.y;
				if(collider != null && objeto.activeSelf && (layerMask & 1 << objeto.layer) != 0 && dx * dx + dy * dy <= radius * radius)
					return collider;
			}
			return null;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color yellow = new Color(1f, 0.92f, 0.016f, 1f);

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t){
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Random {
		private static System.Random azar = new System.Random();

		public static int Range(int min, int max){
			return azar.Next(min, max);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Input {
		// The start sets it for the frame of a tap.
		public static bool pulsado;

		public static bool GetMouseButtonDown(int button){
			return button == 0 && pulsado;
		}
	}
}
