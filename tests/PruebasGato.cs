using System;
using System.IO;
using System.Linq;
using Xunit;

// Each test plays the start's own lines in a new scene and reads what the start prints for each line.
// Engine state is static, so the tests stay in this one class.
public class PruebasGato {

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
	public void ElPrimerToqueEmpiezaACorrer(){
		string[] salida = Jugar("tap", "wait 0.1");
		Assert.Contains("aviso: comenzo", salida[0]);
		Assert.Contains("caminando=True", salida[0]);
		Assert.Contains("velocidad=(1, 0)", salida[1]);
	}
}
