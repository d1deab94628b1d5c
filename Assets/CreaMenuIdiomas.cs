/*
 * Builds a language menu at Awake. For each Language enum value it clones InstSpriteTexto as a
 * child, shows the value's name in FuenteTexto and tells the clone's BotoneMenuIdioma which
 * language it stands for. Entries stack downward, distancia apart, starting at Desfase. The prefab
 * must carry both OTTextSprite and BotoneMenuIdioma.
 */
using UnityEngine;
using System;
public class CreaMenuIdiomas : MonoBehaviour {
public float distancia;
public Vector3 Desfase;
public  GameObject InstSpriteTexto;
public OTSpriteAtlasCocos2DFnt FuenteTexto;
void Awake() {	
Vector3 Desplazamiento=new Vector3(0.0f,-distancia,0.0f);
int i=0;
foreach (Language idioma in Enum.GetValues(typeof(Language))) {
string TextDelIdioma= Enum.GetName(typeof(Language),idioma);
GameObject ElTexto= Instantiate(InstSpriteTexto,gameObject.transform.position,Quaternion.identity)as GameObject;
ElTexto.transform.parent=gameObject.transform;
OTTextSprite spriteTexto= ElTexto.GetComponent<OTTextSprite>();
spriteTexto.text=TextDelIdioma;
spriteTexto.spriteContainer=FuenteTexto;
// Example: distancia 40 and Desfase (0,100,0) put the third language (i = 2) at (0,20,0).
spriteTexto.position=Desfase+Desplazamiento*i ;
spriteTexto.size= new Vector2(0.7f,0.7f);
BotoneMenuIdioma boton= ElTexto.GetComponent<BotoneMenuIdioma>();
boton.Idioma=idioma;

i++;
}

}
 }
