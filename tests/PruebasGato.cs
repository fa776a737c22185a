/*
 * Checks the cat's behaviour from text alone: sounds print as "sonido:", notifications as
 * "aviso:", and each recognised command ends with a state line of animator flags, velocity,
 * health, bar scale and active watched objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test plays the start's own lines in a new scene and reads what the start prints for each line.
// Engine state is static, so the tests stay in this one class.
public class PruebasGato {

	/// <summary>
	/// Redirects the console before each command, so entry i holds only what command i printed;
	/// output from the constructor's Awake and Start goes to the previous writer.
	/// </summary>
	static string[] Jugar(params string[] lineas){
		Escena escena = new Escena();
		return lineas.Select(linea => {
			StringWriter salida = new StringWriter();
			Console.SetOut(salida);
			escena.Ejecutar(linea);
			return salida.ToString();
		}).ToArray();
	}

	[Fact]
	public void ConVocesApagadasNoSuenaNada(){
		Assert.DoesNotContain("sonido", string.Concat(Jugar("voces 1", "tap", "tap", "air", "tap", "trigger podervolar", "trigger muerte")));
		// Read on the first frame only.
		Assert.Contains("sonido: salto", Jugar("tap", "voces 1", "tap")[2]);
	}

	[Fact]
	public void ElPrimerToqueEmpiezaACorrer(){
		string[] salida = Jugar("tap", "wait 0.1");
		Assert.Contains("aviso: comenzo", salida[0]);
		Assert.Contains("caminando=True", salida[0]);
		// Five frames after the first tap, the cat moves at 1 along x and 0 along y.
		Assert.Contains("velocidad=(1, 0)", salida[1]);
	}

	[Fact]
	public void SaltaEnElSueloYUnaVezEnElAire(){
		// Outputs 1 and 6 are ground taps, 3 is the first air tap, and 4 is a second air tap that
		// must make no sound.
		string[] salida = Jugar("tap", "tap", "air", "tap", "tap", "ground", "tap");
		Assert.Contains("sonido: salto", salida[1]);
		Assert.Contains("sonido: salto", salida[3]);
		Assert.Contains("sonido: segundosalto", salida[3]);
		Assert.Contains("salto=True", salida[3]);
		Assert.Contains("velocidad=(1, 102)", salida[3]);
		Assert.DoesNotContain("sonido", salida[4]);
		Assert.Contains("sonido: salto", salida[6]);
		Assert.Contains("salto=False", salida[6]);
	}

	[Fact]
	public void ConCaraSieteSuenanLasVocesDeDross(){
		// With cara and carasalvada at 7, the air jump and the death use the dross clips, and the
		// plane pickup at output 5 is silent.
		string[] salida = Jugar("cara 7", "carasalvada 7", "tap", "air", "tap", "trigger podervolar", "trigger muerte");
		Assert.Contains("sonido: dross", salida[4]);
		Assert.DoesNotContain("sonido", salida[5]);
		Assert.Contains("sonido: muertedross", salida[6]);
	}

	[Fact]
	public void ElAvionDaAlasYSalud(){
		string[] salida = Jugar("trigger podervolar", "wait 3", "trigger podervolar");
		Assert.Contains("sonido: avioncito", salida[0]);
		foreach(string aviso in new string[]{ "dejaredificios", "genobs", "tomoalas", "quitarcaraenavion" })
			Assert.Contains("aviso: " + aviso, salida[0]);
		Assert.EndsWith("volando=True velocidad=(0, 0) health=100 barra=1 activos: alas estrellas gatito\n", salida[0]);
		Assert.Contains("health=100", salida[2]);
	}

	[Fact]
	public void ElToqueEnVueloSubeYApagaElRastro(){
		string[] salida = Jugar("tap", "trigger podervolar", "tap");
		Assert.Contains("rastrobrillo", salida[0]);
		Assert.EndsWith("velocidad=(1, 61.2) health=100 barra=1 activos: alas estrellas gatito\n", salida[2]);
	}

	[Fact]
	public void ElVueloSeGastaYTermina(){
		// The waits add up: after 2.1 s (105 frames), health is 90 and the bar 0.9; 15 more
		// seconds post nothing; by 19.1 s the flight ends at health 10; with a shield and 4 s
		// more, the cat leaves the plane at 0.
		string[] salida = Jugar("trigger podervolar", "wait 2.1", "wait 15", "wait 2", "trigger escudoavion", "wait 4", "wait 4");
		Assert.Contains("health=90 barra=0.9 ", salida[1]);
		Assert.DoesNotContain("aviso", salida[2]);
		Assert.Contains("aviso: volveredificios\naviso: finvolar", salida[3]);
		Assert.Contains("health=10 ", salida[3]);
		Assert.EndsWith("activos: alas estrellas gatito\n", salida[3]);
		Assert.Contains("aviso: saliodeavion", salida[5]);
		Assert.EndsWith("health=0 barra=0 activos: g1 gatito\n", salida[5]);
		Assert.DoesNotContain("aviso", salida[6]);
		// The first drain comes a full period after the pickup.
		Assert.Contains("health=100 ", Jugar("wait 3", "trigger podervolar", "wait 0.1")[2]);
	}

	[Fact]
	public void ElEdificioTerminaElVueloTrasLaGracia(){
		// A building hit right after the pickup changes nothing; after 3.1 s and a shield pickup,
		// the next hit ends the flight.
		string[] salida = Jugar("tap", "trigger podervolar", "hit edificios", "wait 3.1", "trigger escudoavion", "hit edificios", "trigger escudoavion", "wait 2");
		Assert.DoesNotContain("aviso", salida[2]);
		Assert.EndsWith("activos: alas estrellas gatito\n", salida[2]);
		Assert.Contains("aviso: saliodeavion", salida[5]);
		Assert.EndsWith("health=0 barra=0 activos: g1 gatito\n", salida[5]);
		// The flight is over: no drain ends it again, and a new shield stays.
		Assert.DoesNotContain("aviso", salida[7]);
		Assert.Contains("escudoavionSI", salida[7]);
	}

	[Fact]
	public void LaMuerteApagaAlGato(){
		string salida = Jugar("trigger muerte")[0];
		// Assert.Matches takes a regex, so muerte[12] accepts either death clip; the number after
		// muriogato is 1 here and 2 for the pole below.
		Assert.Matches("sonido: muerte[12]\naviso: saliodeavion\naviso: muriogato 1\n", salida);
		Assert.EndsWith("activos: g1\n", salida);
	}

	[Fact]
	public void ElPosteElectrocuta(){
		string salida = Jugar("trigger poste")[0];
		Assert.Matches("sonido: muerte[12]\naviso: saliodeavion\naviso: muriogato 2\n", salida);
		Assert.EndsWith("activos: electrocudado g1\n", salida);
	}

	[Fact]
	public void SinVolarSeIgnoranLosToques(){
		// After novolar, a tap posts nothing; sivolar lets the next tap start the run.
		string[] salida = Jugar("trigger novolar", "tap", "trigger sivolar", "tap");
		Assert.DoesNotContain("aviso", salida[1]);
		Assert.Contains("aviso: comenzo", salida[3]);
	}

	[Fact]
	public void ElEscudoDuraCincoSegundos(){
		// At 4.9 s the shield still shows and at 5.1 s it is gone; the second pickup shows it for
		// the same span again.
		string[] salida = Jugar("trigger escudoavion", "wait 4.9", "wait 0.2", "trigger escudoavion", "wait 4.9", "wait 0.2");
		Assert.Contains("aviso: tomoescudo", salida[0]);
		Assert.Contains("escudoavionSI", salida[1]);
		Assert.DoesNotContain("escudoavionSI", salida[2]);
		Assert.Contains("escudoavionSI", salida[4]);
		Assert.DoesNotContain("escudoavionSI", salida[5]);
	}

	[Fact]
	public void CadaAvisoLlegaSoloASusObservadores(){
		// Built with new GameObject rather than through Escena, so the next scene neither destroys
		// nor messages it, yet the center still delivers muriogato to it, giving that line twice.
		Observador otro = new GameObject("otro").AddComponent<Observador>();
		NotificationCenter.DefaultCenter().AddObserver(otro, "muriogato");
		string salida = string.Concat(Jugar("tap", "trigger muerte"));
		// Destroying it makes it inactive, so SendMessage skips it in later tests though the
		// center keeps it listed.
		GameObject.Destroy(otro.gameObject);
		Assert.Single(Regex.Matches(salida, "aviso: comenzo"));
		Assert.Equal(2, Regex.Matches(salida, "aviso: muriogato 1").Count);
	}
}
