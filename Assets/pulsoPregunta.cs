/*
 * Drives a text sprite as a question option: hovering swaps to the highlight font, and leaving
 * restores the normal font. Ejecuta opens the PDA with the originating questionnaire for objects
 * tagged PreguntaPor; otherwise it plays the linked conversation and hides the questionnaire. Each
 * frame it pins Gestion.EstadoPantalla to 80 and restores the preguntas-hd texture if the material
 * has lost it.
 */
using UnityEngine;

public class pulsoPregunta : MonoBehaviour {
	
	public OTSpriteAtlasCocos2DFnt FuenteNormal;
	public OTSpriteAtlasCocos2DFnt FuenteResalte;
	public GameObject ConversacionPlay;
	public int indiceConversacion;
	public Cuestionario CuestionarioOrigen;
	
	private GameObject objGestion;
	private OTTextSprite SpriteText;	
	private Texture preguntas_hd ;
	private int i;
	
	// Use this for initialization
	void Start () {
		SpriteText = gameObject.GetComponent<OTTextSprite>();
		objGestion = Gestion.objGestion;
		Gestion.EstadoPantalla = 80;
		preguntas_hd = Resources.Load("preguntas-hd", typeof(Texture)) as Texture;
	}
	
	// Update is called once per frame
	void Update () {
		Gestion.EstadoPantalla = 80;
		// Reapplies the texture only when the sprite is not highlighted and the material has no
		// main texture.
		if (SpriteText.spriteContainer != FuenteResalte && SpriteText.GetMat().GetTexture("_MainTex")==null)
		{
			SpriteText.GetMat().SetTexture("_MainTex", preguntas_hd);
		}
	}
	
	public void Ejecuta()
	{
		SpriteText.spriteContainer = FuenteNormal;
		if (gameObject.tag=="PreguntaPor")
		{
			ConversacionPlay.SendMessage("BorraConversaciones");	
			objGestion.GetComponent<ActivaPDA>().CuestionarioPDA = CuestionarioOrigen;
			objGestion.SendMessage("AbrePDA");
		}
		else
		{
			ConversacionPlay.active=true;
			CuestionarioOrigen.ConversacionEjecutada(indiceConversacion);
			CuestionarioOrigen.OcultaCuestionario();
		}
	}
	
	void OnMouseOver()
	{
		if (SpriteText.spriteContainer != FuenteResalte)
		{
			SpriteText.spriteContainer = FuenteResalte;
		}
		
	}
	
	void OnMouseExit()
	{
		SpriteText.spriteContainer = FuenteNormal;	
	}
		
	
}
