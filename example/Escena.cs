// The start: it plays Unity's part for the cat. It builds in code what the scene would hold (the
// clips are blank placeholders with names), turns each typed line into frames, taps or collisions
// and prints the cat's state after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Escena {

	/// <summary>
	/// Seconds per frame: "wait" divides its seconds by this, so "wait 0.1" runs 5 frames and "wait
	/// 2.1" runs 105.
	/// </summary>
	private const float paso = 0.02f;
	/// <summary>
	/// Static so the next Escena can tear down this scene's objects; its order is also the order in
	/// which Enviar reaches them.
	/// </summary>
	private static List<GameObject> objetos = new List<GameObject>();
	private EstadoJuego estado;
	private moviendogato gato;
	private Transform barra;
	private GameObject[] vigilados;

	public Escena(){
		// A new scene takes the place of the one before, as loading a scene in Unity does.
		objetos.ForEach(GameObject.Destroy);
		// Destroy has just made each object inactive and removed it from the engine's scene list,
		// so OverlapCircle and Find no longer see it; clearing keeps Enviar from reaching it.
		objetos.Clear();
		// Each Cuadro adds paso to this clock, so resetting it keeps time-based results from
		// carrying over between scenes.
		Time.time = 0;
		// Lets float.Parse read "0.1" and lets the state line print "61.2" with a dot on any
		// machine locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		// Created first, so its Awake runs first in Enviar and sets EstadoJuego.estadoJuego before
		// any later object's Awake or Start.
		estado = Nuevo("EstadoJuego").AddComponent<EstadoJuego>();
		barra = Nuevo("HealthBar").AddComponent<SpriteRenderer>().transform;
		GameObject suelo = Nuevo("suelo");
		// Layer 8 is the only bit in mascaraSuelo (1 << 8 = 256). The ground stays at the origin,
		// where comprobadorSuelo starts, so the ground check finds it until "air" moves the probe
		// away.
		suelo.layer = 8;
		suelo.AddComponent<Collider2D>();

		GameObject gatito = Nuevo("gatito");
		gatito.AddComponent<Animator>();
		gatito.AddComponent<Rigidbody2D>();
		gatito.AddComponent<AudioSource>().clip = Clip("salto");
		gato = gatito.AddComponent<moviendogato>();
		gato.segundosaltosonidos = new AudioClip[]{ Clip("segundosalto1"), Clip("segundosalto2") };
		gato.muertesonidos = new AudioClip[]{ Clip("muerte1"), Clip("muerte2") };
		gato.dross_sonidos = new AudioClip[]{ Clip("dross1"), Clip("dross2") };
		gato.avioncito = Clip("avioncito");
		gato.muertedross = Clip("muertedross");
		gato.comprobadorSuelo = Nuevo("comprobadorSuelo").transform;
		gato.mascaraSuelo = new LayerMask{ value = 1 << 8 };
		gato.fuerzavolar = 60;
		gato.health = 100;
		// Inactive objects get no SendMessage calls, Awake and Start included, while they stay
		// inactive.
		gato.alas = Nuevo("alas", false);
		gato.estrellas = Nuevo("estrellas", false);
		gato.g0 = Nuevo("g0");
		gato.g1 = Nuevo("g1");
		gato.g2 = Nuevo("g2");
		gato.g3 = Nuevo("g3");
		gato.g4 = Nuevo("g4");
		gato.g5 = Nuevo("g5");
		gato.escudoavionSI = Nuevo("escudoavionSI", false);
		gato.electrocudado = Nuevo("electrocudado", false);
		gato.rastrobrillo = Nuevo("rastrobrillo", false);
		vigilados = new GameObject[]{ gato.alas, gato.estrellas, gato.escudoavionSI, gato.electrocudado, gato.g1, gato.rastrobrillo, gatito };

		Observador observador = Nuevo("observador").AddComponent<Observador>();
		// The center outlives scenes: observers from earlier scenes stay listed but are inactive
		// after teardown, so SendMessage skips them and each aviso prints once.
		foreach(string aviso in new string[]{ "comenzo", "dejaredificios", "genobs", "tomoalas", "quitarcaraenavion", "saliodeavion", "muriogato", "tomoescudo", "volveredificios", "finvolar" })
			NotificationCenter.DefaultCenter().AddObserver(observador, aviso);

		Enviar("Awake");
		Enviar("Start");
	}//...END Escena()

	public void Ejecutar(string linea){
		string[] partes = linea.Split(' ');
		switch(partes[0]){
			case "tap":
				// The tap lasts exactly one frame: GetMouseButtonDown(0) is true only during this
				// Cuadro.
				Input.pulsado = true;
				Cuadro();
				Input.pulsado = false;
				break;
			case "wait":
				// Rounding absorbs float error in the division, so 0.1 / 0.02 gives 5 frames; zero
				// or negative times run none.
				for(int i = (int)Math.Round(float.Parse(partes[1]) / paso); i > 0; i--)
					Cuadro();
				break;
			case "air":
				gato.comprobadorSuelo.position = new Vector3(0, 1, 0);
				break;
			case "ground":
				gato.comprobadorSuelo.position = new Vector3(0, 0, 0);
				break;
			case "trigger":
				// Each trigger leaves a new active object, named and tagged with the word, in the
				// scene; its layer is 0, so the ground check never matches it.
				gato.SendMessage("OnTriggerEnter2D", Tocado(partes[1]));
				break;
			case "hit":
				gato.SendMessage("OnCollisionEnter2D", new Collision2D{ gameObject = Tocado(partes[1]).gameObject });
				break;
			case "cara":
				estado.cara = int.Parse(partes[1]);
				break;
			case "carasalvada":
				estado.carasalvada = int.Parse(partes[1]);
				break;
			case "sonidos":
				estado.sonidos = int.Parse(partes[1]);
				break;
			case "voces":
				estado.voces = int.Parse(partes[1]);
				break;
			default:
				Console.WriteLine("no entiendo: " + linea);
				return;
		}

		// GetBool gives false for a flag never set, and barra starts at scale 1, so a fresh scene
		// prints caminando=False and barra=1.
		Animator animator = gato.GetComponent<Animator>();
		Vector2 velocidad = gato.GetComponent<Rigidbody2D>().velocity;
		Console.WriteLine("caminando=" + animator.GetBool("caminando") + " salto=" + animator.GetBool("salto") + " volando=" + animator.GetBool("volando")
			+ " velocidad=(" + velocidad.x + ", " + velocidad.y + ") health=" + gato.health + " barra=" + barra.localScale.x
			+ " activos:" + string.Concat(vigilados.Where(objeto => objeto.activeSelf).Select(objeto => " " + objeto.name)));
	}//...END Ejecutar()

	// One frame: the physics step, then Update, on every object.
	private void Cuadro(){
		Time.deltaTime = paso;
		Time.time += paso;
		Enviar("FixedUpdate");
		Enviar("Update");
	}

	private void Enviar(string metodo){
		// SendMessage on the Transform reaches every MonoBehaviour on that object, but returns at
		// once if the object is inactive.
		foreach(GameObject objeto in objetos.ToArray())
			objeto.transform.SendMessage(metodo, null);
	}

	private GameObject Nuevo(string nombre, bool activo = true){
		GameObject objeto = new GameObject(nombre);
		objeto.SetActive(activo);
		objetos.Add(objeto);
		return objeto;
	}

	private Collider2D Tocado(string tag){
		GameObject objeto = Nuevo(tag);
		objeto.tag = tag;
		return objeto.AddComponent<Collider2D>();
	}

	private AudioClip Clip(string nombre){
		return new AudioClip{ name = nombre };
	}

	public static void Main(){
		Escena escena = new Escena();
		string linea;
		while((linea = Console.ReadLine()) != null)
			escena.Ejecutar(linea);
	}
}

// Prints each notification of the cat, with its data.
public class Observador : MonoBehaviour {

	void Mostrar(Notification notification){
		// Appends the data after a space only when there is some, as in "aviso: muriogato 1".
		Console.WriteLine("aviso: " + notification.name + (notification.data == null ? "" : " " + notification.data));
	}

	void comenzo(Notification notification){ Mostrar(notification); }
	void dejaredificios(Notification notification){ Mostrar(notification); }
	void genobs(Notification notification){ Mostrar(notification); }
	void tomoalas(Notification notification){ Mostrar(notification); }
	void quitarcaraenavion(Notification notification){ Mostrar(notification); }
	void saliodeavion(Notification notification){ Mostrar(notification); }
	void muriogato(Notification notification){ Mostrar(notification); }
	void tomoescudo(Notification notification){ Mostrar(notification); }
	void volveredificios(Notification notification){ Mostrar(notification); }
	void finvolar(Notification notification){ Mostrar(notification); }
}
