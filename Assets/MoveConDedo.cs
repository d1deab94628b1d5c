/*
 * Moves a character toward a tapped or clicked point and picks its directional animation.
 * EjecutaMoverConDedos arms a single input read, only on the object named Alicia, and sets
 * Gestion.EstadoPantalla to 10. The next Update turns the pointer into a spot on the
 * CapaAreaWayPoint layer, moves the Destino marker there and hands off to WayPointWalk, or resets
 * EstadoPantalla to 0 when no spot is found. CambiaDeEstado switches between the stand, talk and
 * walk sprite sets. CambiaAnimacion chooses the frameset named after the direction from the
 * character to PosDestino.
 */
using UnityEngine;

public class MoveConDedo : MonoBehaviour {

	public OTContainer walkSprites;
	public OTContainer standSprites;
	public OTContainer talkSprites;
	public OTAnimation walkAnimacion;
	public OTAnimation standAnimacion;
	public OTAnimation talkAnimacion;
	public string AnimacionPorDefecto ;

	public GameObject Destino;

	bool pulse;
	Vector2 CentroPantalla;

	public Vector3 PosDestino;
	Vector3 PosPulsada;
	Ray Rayo;
	RaycastHit[] hito ;
	RaycastHit hit;
	public LayerMask CapaResaltes;

	bool Quieta=true;
	bool Habla=true;
	bool Anda=true;
	int EstadoActual;
	string[] AnimacionNombre;

	OTAnimatingSprite tipa;

	WayPointWalk WPwalk;
	public LayerMask CapaAreaWayPoint;

	void Start () {
		pulse = false;
		CentroPantalla.x =  Screen.width / 2;
		CentroPantalla.y = Screen.height / 2;
		tipa = GetComponentInChildren<OTAnimatingSprite>();

		WPwalk= GetComponentInChildren<WayPointWalk>();

		if (AnimacionPorDefecto!= string.Empty)
			tipa.animationFrameset= AnimacionPorDefecto;
	}

	/// <summary>
	/// Turns the character toward a point without moving it: the facing is chosen first, then the
	/// stand set is applied.
	/// </summary>
	public void MirarHaciaLugar (Vector3 hacia){
		 
		PosDestino=hacia;
		CambiaAnimacion();
		CambiaDeEstado ("Quieta");
	}
	/// <summary>
	/// Walks to wherever Destino already is; its z is flattened to 0 and written back so the marker
	/// and the target agree.
	/// </summary>
	public void VeteA ()
	{
		CambiaDeEstado ("Anda");
		PosDestino=Destino.transform.position ;
		PosDestino.z=0.0f;
		Destino.transform.position=PosDestino;
		CambiaAnimacion();

		hito = Physics.RaycastAll (PosDestino, Vector3.down, 1000.0f, CapaAreaWayPoint);
			WPwalk.InicializaBusqueda ();
	}
	/// <summary>
	/// The next Update consumes and clears pulse, so each call handles one tap; the value 10 goes
	/// back to 0 when the character stands or the tap misses.
	/// </summary>
	public void EjecutaMoverConDedos()
	{
		if (name == "Alicia") {
				pulse = true;
				Gestion.EstadoPantalla=10;
		}
	}
	public void CambiaDeEstado(string estado){
		Habla=Quieta=Anda=false;
		if (estado=="Quieta") {
			Quieta=true;
						if(Gestion.EstadoPantalla == 10){
								Gestion.EstadoPantalla=0;
						}

				   CambiaAnimacion();		
				 	tipa.animation=standAnimacion;
				  	tipa.spriteContainer = standSprites ;
				}
		if (estado=="Habla") {
			Habla=true;
				CambiaAnimacion();
			tipa.animation=talkAnimacion;
			tipa.spriteContainer = talkSprites ;
			tipa.looping=true;
				}

		if (estado=="Anda") {
			Anda=true;
			CambiaAnimacion();
			if(tipa!= null)
			{
				tipa.animation=walkAnimacion;
				tipa.spriteContainer=walkSprites;
				tipa.looping=true;}
			
				}
		}
		
	public void CambiaAnimacion(){
		//decide a que lado ir
		Vector2 OrigenPersonaje =new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
		Vector2 LugarDestino=new Vector2(PosDestino.x,PosDestino.y);
		Vector2 AOrden=LugarDestino-OrigenPersonaje;

		float Angulo;
		// Vector2.Angle is unsigned, 0 to 180 measured from the right, so up versus down comes
		// from the separate y comparison.
		Angulo=Vector2.Angle(AOrden,Vector2.right);
		string DondeIr="";

			if(LugarDestino.y>OrigenPersonaje.y){DondeIr="U";}
			else{DondeIr="D";
			}
			// Example: a target at (3,3) from (0,0) gives 45 degrees and U. With more than four
			// walk framesets that becomes UR, otherwise UU.
			if (Angulo<22.5f&&Angulo>0.0f) {DondeIr="RR";}
		    if (Angulo<180.0f&&Angulo>157.5f) {DondeIr="LL";}			
		
			// More than four framesets is treated as an eight-direction set; with four or fewer,
			// every non-horizontal direction becomes UU or DD. Exact boundary angles such as 0,
			// 67.5 or 180 fall outside every strict range here and keep their plain U or D.
			if(walkAnimacion.framesets.Length>4){
				if (Angulo>67.5&&Angulo<112.5f) {
					if(DondeIr=="U"){DondeIr+="U";}
					if(DondeIr=="D"){DondeIr+="D";}
				}
				
				if (Angulo>22.5f&&Angulo<67.5) {
					if(DondeIr=="U"){DondeIr+="R";}
					if(DondeIr=="D"){DondeIr+="R";}
					
				}
				if (Angulo>112.5f&&Angulo<157.5f) {
					if(DondeIr=="U"){DondeIr+="L";}
					if(DondeIr=="D"){DondeIr+="L";}
					
				}
				
			}else {
				if(DondeIr=="U"){DondeIr="UU";}
				if(DondeIr=="D"){DondeIr="DD";}
			}
		
		if(tipa==null){
			return;
		}
		bool yaexiste=false;
			// Looks the chosen name up in the sprite's current animation; if it is absent, the
			// first frameset plays instead.
			for(int i=0 ;i <tipa.animation.framesets.Length;i++){

				if(tipa.animation.framesets[i].name == DondeIr) {
					yaexiste=true;
						tipa.animationFrameset =DondeIr;
						}		
			}
			if(!yaexiste){
				tipa.animationFrameset=tipa.animation.framesets[0].name;
					}
			tipa.Play();
	}// fin cambia animacion
	/// <summary>
	/// Reports whether the screen point hits anything on CapaResaltes and leaves the hit in the
	/// shared hit field.
	/// </summary>
	bool TestResaltes(Vector3 pos){
		Rayo = Camera.main.ScreenPointToRay(pos);
		if(Physics.Raycast(Rayo,out hit,10000.0f,CapaResaltes)){
			return true;	
		}
		else{
		
			return false;
				}
	}
	void Update () {
		
			// Mobile platforms read the first touch and others read the mouse; PosDestino holds
			// the pointer's world position with z set to 0.
			if(pulse)	{
		if(Application.platform == RuntimePlatform.Android ||
        Application.platform == RuntimePlatform.IPhonePlayer){
		PosPulsada=Input.touches[0].position;
	    PosDestino = OT.view.fingerWorldPosition;
		PosDestino.z=0.0f;
			}else{
		
			PosPulsada=Input.mousePosition;
	    PosDestino = OT.view.mouseWorldPosition;
		PosDestino.z=0.0f;
			}
    		Rayo = Camera.main.ScreenPointToRay(PosPulsada);
					
			bool hemosChocado=false;
			
			// First try: the screen ray itself, up to 1000 units, against the walkable area layer.
			if (Physics.Raycast(Rayo,out hit,1000.0f,CapaAreaWayPoint)){
			// Ha habido respuesta ponemos la marca en su sitio.
			Vector3 dest=hit.point;
			dest.z=0.0f;
			Destino.transform.position=dest;
			hemosChocado=true;}	
			else {
				//  buscamos el punto en el area mas cercano
				hito = Physics.RaycastAll (PosDestino, Vector3.down, 1000.0f, CapaAreaWayPoint);
				// Fallback: a ray cast straight down (negative y) from the pointer's world point
				// snaps taps above the area onto it, using the first hit returned.
				if (hito.Length > 0) {
			
					Vector3 dest=hito[0].point;
					dest.z=0.0f;
					Destino.transform.position =dest;
					hemosChocado=true;
						}
			}
				// The facing comes from PosDestino, the raw pointer position, while the marker
				// sits at the snapped point.
				if(hemosChocado){
				CambiaAnimacion();
				CambiaDeEstado("Anda");
				WPwalk.Camino=true;	
				}
				else{
				Gestion.EstadoPantalla=0;
				}
				// Sent on every read, hit or miss, and it reaches components on this object only,
				// not on its children.
				gameObject.SendMessage ("InicializaBusqueda");
			pulse = false;	
	
		
		}
		
	}
}
