/*
 * Drives a player character in a 2D runner: mouse clicks start the run, then jump with one extra
 * air jump, or lift it while flying, and triggers and collisions decide pickups, flight and death.
 * Unity calls the physics step, the trigger and collision handlers and Update each frame, and they
 * share flags such as corriendo, volar, enSuelo and dobleSalto. Picking up the flight item starts
 * a timed flight with a shrinking health bar. Flight ends when health runs out, or when the
 * character hits a building once a short grace period has passed. Other objects learn of these
 * events through NotificationCenter messages.
 */
using UnityEngine;

public class moviendogato : MonoBehaviour {


	public AudioClip[] segundosaltosonidos;
	public AudioClip[] muertesonidos;
	public AudioClip[] dross_sonidos;
	public AudioClip avioncito;
	public AudioClip muertedross;
	public float fuerzaSalto = 100f;
	public float fuerzavolar = 100f;

	private bool dobleSalto;
	public Transform comprobadorSuelo;
	private bool enSuelo = true;
	public LayerMask mascaraSuelo;
	private float dynamicFriction;
	private float comprobadorRadio = 0.07f;
	private Animator animator;
	private bool corriendo = false;
	public float velocidad = 1f;
	private bool volar = false;
	
	public float health;
	public float repeatDamagePeriod = 2f;	
	public float hurtForce = 10f;		
	public float damageAmount = 10f;		

	public GameObject alas;
	
	private SpriteRenderer healthBar;		
	private float lastHitTime;		
	private Vector3 healthScale;
	
	public GameObject estrellas;
	
	private float tiempo;
	private bool paso = false;
	private bool comenzar = false;
	private bool prohibido = false;
	
	private bool temporizador = false;
	
	public GameObject g0;
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;
	public GameObject g5;
	
	public GameObject escudoavionSI;
	private float tiempoescudoavion = 5f;
	
	public GameObject agujeronegro;
	
	public GameObject edificios;
	
	public GameObject electrocudado;
	
	private bool conescudo;
	
	public int configSonidos;
	public int configVoces;
	
	public bool cargarconfig = true;
	
	public GameObject rastrobrillo;
	
	void Awake(){
		animator = GetComponent<Animator>();
		
		// GameObject.Find returns only an active object named "HealthBar", and its starting scale
		// is kept as the full-health width that UpdateHealthBar scales from.
		healthBar = GameObject.Find("HealthBar").GetComponent<SpriteRenderer>();
		healthScale = healthBar.transform.localScale;
		UpdateHealthBar();
	}


	void Start () {
		animator = GetComponent<Animator>();

	}//...END Start()
																					
	void FixedUpdate () {
		
		if(corriendo){
			// Only the x velocity is forced each physics step, so the y velocity left by jumps,
			// flight lifts and gravity is kept.
			GetComponent<Rigidbody2D>().velocity = new Vector2(velocidad , GetComponent<Rigidbody2D>().velocity.y);					
		}	
				
		// "salto" is set every step and cleared just below when the overlap circle, 0.07 units
		// wide around comprobadorSuelo, touches a layer in mascaraSuelo.
		animator.SetBool("salto", true);
		enSuelo = Physics2D.OverlapCircle(comprobadorSuelo.position, comprobadorRadio, mascaraSuelo);
		
		if(enSuelo){
			// Landing gives back the air jump.
			dobleSalto = false;
			animator.SetBool("salto", false);
			animator.SetBool("volando", false);
		}

	}//...END FixedUpdate()
	
	
    void OnTriggerEnter2D(Collider2D otro) {
		
		//CUANDO AGARRA EL AVIÓN
		if(otro.gameObject.tag == "podervolar"){		
			if(configVoces == 0)
				if(EstadoJuego.estadoJuego.cara != 7)
					AudioSource.PlayClipAtPoint(avioncito, transform.position);
			
			// Starts the damage timer at pickup, so the first tick comes a full repeatDamagePeriod
			// later.
			temporizador = true;
			lastHitTime = Time.time;
			paso = false;
			
			Destroy (otro.gameObject);	
			// Starts the 3 second grace period that Update counts down before paso lets a building
			// collision end the flight.
			tiempo = 3.0f;
			volar = true;
				
			animator.SetBool("volando", true);
			NotificationCenter.DefaultCenter().PostNotification(this, "dejaredificios");		
			NotificationCenter.DefaultCenter().PostNotification(this, "genobs");
			NotificationCenter.DefaultCenter().PostNotification(this, "tomoalas");		
			NotificationCenter.DefaultCenter().PostNotification(this, "quitarcaraenavion");			
			alas.SetActive(true);
			
			g1.SetActive(false);
			g2.SetActive(false);
			g3.SetActive(false);
			g4.SetActive(false);
			g5.SetActive(false);
			estrellas.SetActive(true);
			
			// Flight always starts from full health, whatever is left from an earlier flight.
			health = 100;
			comenzar = true;
		}
		
		
		//CUANDO COLISIONA CONTRA LA MUERTE O CON BALA
		if(otro.gameObject.tag == "muerte" || otro.gameObject.tag == "bala"){			
			if(configVoces == 0)
				if(EstadoJuego.estadoJuego.carasalvada == 7)
					AudioSource.PlayClipAtPoint(muertedross, transform.position);
				else
					voces();
				
			NotificationCenter.DefaultCenter().PostNotification(this, "saliodeavion");
			// The number sent with "muriogato" tells the cause apart: 1 for muerte or bala, 2 for
			// poste.
			NotificationCenter.DefaultCenter().PostNotification(this, "muriogato", 1);
			GameObject gatito = GameObject.Find ("gatito");
			gatito.SetActive (false);
			
		}//....END if(otro.gameObject.tag == "muerte" || otro.gameObject.tag == "bala")
		
		
		//CUANDO COLISIONA CONTRA LA ELECTROCUCIÓN
		if(otro.gameObject.tag == "poste"){
			if(configVoces == 0)	
				if(EstadoJuego.estadoJuego.carasalvada == 7)
					AudioSource.PlayClipAtPoint(muertedross, transform.position);
				else
					voces();
				
			NotificationCenter.DefaultCenter().PostNotification(this, "saliodeavion");
			electrocudado.SetActive(true);
			NotificationCenter.DefaultCenter().PostNotification(this, "muriogato", 2);
			GameObject gatito = GameObject.Find ("gatito");
			gatito.SetActive (false);
			
		}//....END if(otro.gameObject.tag == "poste")
		
		// prohibido blocks all mouse input in Update until a "sivolar" trigger clears it.
		if(otro.gameObject.tag == "novolar")
			prohibido = true;
		
		if(otro.gameObject.tag == "sivolar")
			prohibido = false;
		
		if(otro.gameObject.tag == "escudoavion"){
		
			NotificationCenter.DefaultCenter().PostNotification(this, "tomoescudo");
			escudoavionSI.SetActive(true);
			// conescudo starts the 5 second countdown in Update that later hides escudoavionSI.
			conescudo = true;
			Destroy (otro.gameObject);
		}

    }//...END OnTriggerEnter2D(Collider2D otro)
	
	
	void voces(){
		if(configVoces == 0){
			// Random.Range with int arguments excludes its upper bound, so every index from 0 to
			// Length - 1 can be picked.
			int sound = Random.Range(0, muertesonidos.Length);
			AudioSource.PlayClipAtPoint(muertesonidos[sound], transform.position);
		}
	}//....END voces()
	
	void vocessalto(){
		if(configVoces == 0){
			int sound = Random.Range(0, segundosaltosonidos.Length);
			AudioSource.PlayClipAtPoint(segundosaltosonidos[sound], transform.position);
		}	
	}//....END vocessalto()
	
	void vocesdross(){
		int sound = Random.Range(0, dross_sonidos.Length);
		AudioSource.PlayClipAtPoint(dross_sonidos[sound], transform.position);
	}
	
	void OnCollisionEnter2D(Collision2D collision){

        if(collision.gameObject.tag == "edificios"){	
			rastrobrillo.SetActive (false);	
		}

		// paso is true only after the grace period, so buildings touched during the first 3
		// seconds of flight do not end it.
		if(volar && collision.gameObject.tag == "edificios" && paso){	
			paso = false;
			
			temporizador = false;
			volar = false;
			alas.SetActive(false);
			estrellas.SetActive(false);
			
			// Setting health to 0 here also empties the bar at once.
			health = 0;
			UpdateHealthBar();
					
			NotificationCenter.DefaultCenter().PostNotification(this, "saliodeavion");
			
			g1.SetActive(true);
			g2.SetActive(true);
			g3.SetActive(true);
			g4.SetActive(true);
			g5.SetActive(true);
		
			escudoavionSI.SetActive(false);
		
		}//...END if(collision.gameObject.tag == "edificios")
	
	}//...END OnCollisionEnter2D(Collision2D collision)
	
	void Update () {
		
		// The settings are read once, on the first Update, and are not read again unless
		// cargarconfig is set back to true.
		if(cargarconfig){
			//CARGO CONFIGURACION DE VOCES
			configSonidos = EstadoJuego.estadoJuego.sonidos;
			configVoces = EstadoJuego.estadoJuego.voces;	
			cargarconfig = false;
		}
		
		//ESTO ES DEL ESCUDO
		if(conescudo){
			// The test comes before the decrement, so the shield stays on for the frame in which
			// the time first reaches zero or below, and then resets to 5 for the next pickup.
			if(tiempoescudoavion <= 0.0f){
				escudoavionSI.SetActive(false);	
				conescudo = false;
				tiempoescudoavion = 5f;
			}
			tiempoescudoavion -= Time.deltaTime;		
		}//....END if(conescudo)
		
		if(comenzar){
			if(tiempo <= 0.0f){
				paso = true;
				comenzar = false;
			}
			tiempo -= Time.deltaTime;		
		}//..END if(comenzar)
		 
		//CUANDO COLOCO EL MOUSE
		if(Input.GetMouseButtonDown(0) && !prohibido) {	
			
				rastrobrillo.SetActive (true);										   
				
			//CORRIENDO
				if(corriendo && !volar) {
							
					// A ground jump does not use up dobleSalto. One jump is allowed in the air,
					// including while falling without having jumped, and then none until
					// FixedUpdate sees ground again.
					if(enSuelo || !dobleSalto) {
						
						if(configVoces == 0)
							GetComponent<AudioSource>().Play();
						
						// The vertical velocity is replaced rather than added to, so each jump
						// gives the same lift however fast the character was falling.
						GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, fuerzaSalto);
						GetComponent<Rigidbody2D>().AddForce(new Vector2(0 , fuerzaSalto));
						
						if(!dobleSalto && !enSuelo) {
							if(EstadoJuego.estadoJuego.cara == 7)
								vocesdross();
							else
								vocessalto();						
							dobleSalto = true;
						}//....END if(!dobleSalto && !enSuelo)
					}//...END if(enSuelo || !dobleSalto)
				}//...END if(corriendo && !volar)
				
			//SI VUELO
				else if(volar){ 
					rastrobrillo.SetActive (false);
					GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, fuerzavolar);
					GetComponent<Rigidbody2D>().AddForce(new Vector2(0 , fuerzavolar));
					
				}
				
			//COMIENZO CORRIENDO
				else {
							
					corriendo = true;	
					
					NotificationCenter.DefaultCenter().PostNotification(this, "comenzo");
					
					animator.SetBool("caminando", true);
				}//...END else
				
		}//..END if(Input.GetMouseButtonDown(0))
		
		// With the defaults (repeatDamagePeriod 2, damageAmount 10, health 100), a tick comes
		// about every 2 seconds: 100 drops to 10 after 9 ticks, which sends "volveredificios" and
		// "finvolar". The next tick brings health to 0, and the one after that takes the else
		// branch below.
		if(temporizador && Time.time > lastHitTime + repeatDamagePeriod){
			if(health > 0){		
				TakeDamage(transform);	
						
				lastHitTime = Time.time;
				if(health == 10){
					NotificationCenter.DefaultCenter().PostNotification(this, "volveredificios");
					NotificationCenter.DefaultCenter().PostNotification(this, "finvolar");
				}//....END if(health == 10)
			}//..END if(health > 0)
			else {
				
				temporizador = false;
				volar = false;
				alas.SetActive(false);
				estrellas.SetActive(false);
				NotificationCenter.DefaultCenter().PostNotification(this, "saliodeavion");
					
				g1.SetActive(true);
				g2.SetActive(true);
				g3.SetActive(true);
				g4.SetActive(true);
				g5.SetActive(true);
				
				escudoavionSI.SetActive(false);
				tiempoescudoavion = 5f;
			}//...END else
			
		}//...END if(Time.time > lastHitTime + repeatDamagePeriod) 

	}//...END Update ()
	
	void TakeDamage (Transform enemy) {	
		health -= damageAmount;
		UpdateHealthBar();
	}
	
	public void UpdateHealthBar() {
		// The bar width follows health as a percentage of its stored full width, so health 50 with
		// a stored x of 2 gives a width of 1.
		healthBar.material.color = Color.Lerp (Color.yellow, Color.yellow, 1 - health * 0.01f);
		healthBar.transform.localScale = new Vector3(healthScale.x * health * 0.01f, 1, 1);
	}//...END UpdateHealthBar()
}
