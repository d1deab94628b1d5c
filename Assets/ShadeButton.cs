/*
 * Menu button whose public flags choose what a click does; several flags may be set, and they run
 * in the order written. Hovering fades the alpha of the target's _TintColor up toward limit, and
 * leaving fades it down. Update moves the alpha by incremento each frame while apagar or encender
 * is set. Most click actions message Gestion.objGestion and zero the alpha at once through
 * ApagarDeGolpe. Siguiente swaps FondoA and FondoB, then fades out and back in through reuse.
 */
using UnityEngine;
using System.IO;

public class ShadeButton : MonoBehaviour 
{
	

	public AudioSource audio;
	public string audionombre;
	public string audionombre2;

	public GameObject target;
	public float limit;
	private bool apagar;
	private bool encender;
	private bool reuse;

	public bool NuevaPartida;
	public bool ContinuarPartida;
	public bool ComoJugar;
	public bool Salir;
	public bool Siguiente;
	public bool Anterior;
	public bool Volver;
	public bool IrAlMenuPrincipal;

	public GameObject FondoA;
	public GameObject FondoB;

	/// <summary>
	/// Alpha step per frame: a full fade from 1 to 0 takes 80 frames.
	/// </summary>
	static float incremento = 0.0125f;
	
	void OnEnable()
	{
		if(this.ContinuarPartida)
		{
			// The continue button and its target hide themselves when no datos.txt save file
			// exists in persistentDataPath.
			if(!System.IO.File.Exists(Application.persistentDataPath + "/datos.txt"))
			{
				target.active = false;
				this.gameObject.active = false;
			}
			
		}
	}
	void Awake()
	{
		if(this.Siguiente)
		{
			this.FondoA.active = true;
			this.FondoB.active = false;
		
		}
	}
	void Start()
	{
		if(this.Salir)
		{
			// The quit button stays visible only on these desktop players and editors.
			if(Application.platform == RuntimePlatform.OSXPlayer 
			   || Application.platform == RuntimePlatform.WindowsPlayer
			   || Application.platform == RuntimePlatform.OSXEditor
			   || Application.platform == RuntimePlatform.WindowsEditor
			   || Application.platform == RuntimePlatform.LinuxPlayer)
			{this.gameObject.active = true;}
			else
			   {this.gameObject.active = false;}	   
		}
	}
	
	void OnMouseDown()
	{
		if(this.audio != null)
		{
			this.audio.Play();
			PlayAudioEffect(this.audionombre);
		}

		if(this.NuevaPartida)
		{
			Gestion.objGestion.SendMessage("NuevaPartida");
			ApagarDeGolpe();
		}

		if(this.ContinuarPartida)
		{
			Gestion.objGestion.SendMessage("ContinuarNivel");
			ApagarDeGolpe();
		}

		if(this.ComoJugar)
		{	
			Gestion.objGestion.SendMessage("CargarMenu", "Instrucciones");
			this.apagar = false;
			this.encender = false;
			ApagarDeGolpe();
		}

		if(this.Salir)
		{
			Application.Quit();
		}

		if(this.Volver)
		{	
			if (Gestion.ModoMenuPrincipal)
				Gestion.objGestion.SendMessage("IrAlMenuPrincipal");

			if (Gestion.ModoMenu)
			{
				// Volver first closes an open save submenu, otherwise an open load submenu, and
				// sends IrAlMenu only when neither is open.
				if (Gestion.MenuGrabar == true)
					Gestion.MenuGrabar = false;
				else
					if (Gestion.MenuCargar == true)
						Gestion.MenuCargar = false;
				else
				{
					Gestion.MenuCargar = false;
					Gestion.MenuGrabar = false;
					Gestion.objGestion.SendMessage("IrAlMenu");
				}
			}


			ApagarDeGolpe();
		}

		if(this.Anterior)
		{
			encender = false;
			apagar = false;
			ApagarDeGolpe();
			Gestion.objGestion.SendMessage("CargarMenu", "Inicio");
		}

		if(this.IrAlMenuPrincipal)
		{
			Gestion.objGestion.SendMessage("IrAlMenuPrincipal");
		}

		if(this.Siguiente)
		{
			if(FondoA.active)
			{
				FondoA.active = false;
				FondoB.active = true;
			}
			else
			{
				FondoA.active = true;
				FondoB.active = false;
			}

			encender = false;
			apagar = true;
			reuse = true;
		}


	}

	void ApagarDeGolpe()
	{
		Color cnew = this.target.renderer.material.GetColor("_TintColor");
		cnew.a = 0.0f;
		this.target.renderer.material.SetColor("_TintColor",cnew);
	}

	void Update()
	{
		if(apagar)
		{
			Color cnew = this.target.renderer.material.GetColor("_TintColor");
			cnew.a -= incremento;
			this.target.renderer.material.SetColor("_TintColor",cnew);

			// Alpha may end up to one step below zero; with reuse set, the fade-out hands over to
			// a fade-in.
			if(cnew.a <= 0.0f)
			{
				apagar = false;
				if(reuse)
				{
					reuse = false;
					encender = true;
			
				}

			}
		}

		if(encender)
		{
			Color cnew = this.target.renderer.material.GetColor("_TintColor");
			cnew.a += incremento;
			this.target.renderer.material.SetColor("_TintColor",cnew);

			// Alpha can overshoot limit by one step: with limit 0.5, an alpha of 0.49 becomes
			// 0.5025 and the fade stops.
			if(cnew.a >= this.limit) encender = false;
		}
	}

	void OnMouseEnter()
	{	
		if(this.audio != null)
		{
			PlayAudioEffect(this.audionombre2);
		}
		// Clearing apagar stops a running fade-out, so the two fades never run in the same frame.
		this.apagar = false;
		this.encender = true;


	}

	void OnMouseExit()
	{	
		this.apagar = true;
		this.encender = false;
	}

	private void PlayAudioEffect(string nombre){	
		
		
		AudioClip tempClip = Resources.Load("Sfx/" + nombre) as AudioClip;
		if (tempClip)
		{	
			audio.clip = tempClip;
			audio.Play();
		}else{
			
			Debug.LogError("Audio not played! Name: " + nombre);
		}
	}
}
