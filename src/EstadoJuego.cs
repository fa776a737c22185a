/*
 * Holds four integer settings and, on Awake, publishes the latest instance through a static field.
 */
using UnityEngine;

public class EstadoJuego : MonoBehaviour {

	public static EstadoJuego estadoJuego;

	public int cara;
	public int carasalvada;
	public int sonidos;
	public int voces;

	void Awake(){
		estadoJuego = this;
	}//...END Awake()
}
