/*
 * Handles a six-digit keypad and a row of dash slots. introducirNumero weights each digit by
 * estado into acumulado and, on the sixth digit, checks the result against codigos to show Ok and
 * the matching cutscene. The flags activos and errores decide which of dashon, dashoff, dasherron
 * or dasherroff each slot shows. cuenta_errores chooses which entry of animaciones ponerErrores
 * shows.
 */
using UnityEngine;

public class Pulsaciones : MonoBehaviour {
	
	public GameObject[] asterisks;
	public GameObject Ok;
	public GameObject animacionFail;
	public GameObject[] animaciones;
	public bool[] errores;
	public bool[] activos;
	public GameObject[] dashoff;
	public GameObject[] dashon;
	public GameObject[] dasherroff;
	public GameObject[] dasherron;
	public GameObject[] cutscenes;
	
	
	public int[] codigos;
	private int contador;
	private int acumulado;
	private int estado = 100000;
	/// <summary>
	/// -1 means no error yet; the first masError makes it 0, which selects animaciones[0].
	/// </summary>
	private int cuenta_errores = -1;
	
	public void masError()
	{
		cuenta_errores++;
	}
	
	public void ponerErrores()
	{
		if (cuenta_errores >= 0)
		{
			// Loops over dashon.Length, so activos, errores and the other dash arrays must be at
			// least that long.
			for (int i = 0; i < dashon.Length; i++ )
			{
				if(activos[i])
				{
					if(errores[i])
					{
						dasherron[i].active = false;
						dasherroff[i].active = true;
						dashon[i].active = false;
						dashoff[i].active = false;
					}
					else
					{
						dasherron[i].active = false;
						dasherroff[i].active = false;
						dashon[i].active = false;
						dashoff[i].active = true;
					}
				}
			}
			animacionFail.active = true;
			foreach (GameObject animacion in animaciones)
			{
				animacion.active = false;
			}
			// An index past the end of animaciones throws and is caught, leaving every entry off.
			try{
			animaciones[cuenta_errores].active = true;
			}catch{}
		}
	}
	
	void OnEnable()
	{
		// Each re-enable resets the entry and the error count.
		cuenta_errores = -1;
		contador = 0;
		estado = 100000;
		acumulado = 0;
	}
	
	/// <summary>
	/// Shows the resting variant: dasherroff for an error slot, dashoff otherwise.
	/// </summary>
	public void activo(int cual)
	{
		activos[cual] = true;
		if(errores[cual])
		{
			dasherron[cual].active = false;
			dasherroff[cual].active = true;
			dashon[cual].active = false;
			dashoff[cual].active = false;
		}
		else
		{
			dasherron[cual].active = false;
			dasherroff[cual].active = false;
			dashon[cual].active = false;
			dashoff[cual].active = true;
		}
		
	}
	
	public void desactivo(int cual)
	{
		activos[cual] = false;
		dasherron[cual].active = false;
		dasherroff[cual].active = false;
		dashon[cual].active = false;
		dashoff[cual].active = false;
		
	}
	
	/// <summary>
	/// Sets only the flag; the display follows on the next activo, resaltar, desResaltar or
	/// ponerErrores.
	/// </summary>
	public void ponError(int cual)
	{
		errores[cual] = true;
	}
	
	public void quitaError(int cual)
	{
		errores[cual] = false;
	}
	
	/// <summary>
	/// A highlight shows dasherron or dashon; inactive slots are left untouched.
	/// </summary>
	public void resaltar(int cual)
	{
		if(activos[cual])
		{
			if(errores[cual])
			{
				dasherron[cual].active = true;
				dasherroff[cual].active = false;
				dashon[cual].active = false;
				dashoff[cual].active = false;
			}
			else
			{
				dasherron[cual].active = false;
				dasherroff[cual].active = false;
				dashon[cual].active = true;
				dashoff[cual].active = false;
			}
		}
		
	}
	
	public void desResaltar(int cual)
	{
		if(activos[cual])
		{
			if(errores[cual])
			{
				dasherron[cual].active = false;
				dasherroff[cual].active = true;
				dashon[cual].active = false;
				dashoff[cual].active = false;
			}
			else
			{
				dasherron[cual].active = false;
				dasherroff[cual].active = false;
				dashon[cual].active = false;
				dashoff[cual].active = true;
			}
		}
		
	}
	
	public void introducirNumero(int valor)
	{
		Gestion.objGestion.SendMessage("PlayAudioEffect","boton terminal");
		// A seventh press wipes the previous entry, so this digit starts a new code.
		if (contador > 5)
			clear();
		
		asterisks[contador].active = true;
		// For example, digits 1,2,3,4,5,6 add 100000, 20000, 3000, 400, 50 and 6, giving 123456.
		acumulado = acumulado + (valor * estado);
		estado = estado / 10;
		// The check runs on the sixth digit (contador 5), before contador increments.
		if (contador >= 5)
		{
			checkIfCode();
		}
		contador++;
	}
	
	private void checkIfCode()
	{
		// Each matching index fires cutscenes[i], so cutscenes must be at least as long as
		// codigos.
		for (int i = 0; i < codigos.Length; i++ )
		{
			if (acumulado == codigos[i] )
			{
				Ok.active = true;
				cutscenes[i].SetActiveRecursively(true);
			}
		}
	}
	
	public void clear()
	{
		contador = 0;
		estado = 100000;
		acumulado = 0;
		Ok.active = false;
		foreach(GameObject ast in asterisks)
			ast.active = false;
	}
}
