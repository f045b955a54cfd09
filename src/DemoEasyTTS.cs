/*
 * Speaks phrases through EasyTTSUtil, either picked from per-language XML tables or matched from
 * text typed into an input field. Start creates the three static tables and fills them through
 * LoadContent, and only then starts the speech engine with a locale chosen from the system
 * language. Load returns the phrase table and also adds to frase2 and traduct, so those must exist
 * before it runs. TraduceHabla looks for traduct keys inside the typed text and speaks the phrase
 * in frase that the matching value names.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[ExecuteInEditMode]
public class DemoEasyTTS : MonoBehaviour
{
	private string Nombre;
	public InputField Frase;
	private float ContaIni;
	public static Dictionary<string, string> frase;
	public static Dictionary<string, string> traduct;
	public static OrderedDictionary frase2;
	public static readonly string filepath = "Assets/Resources/Languages/{0}.xml";

	private void Salir(){
		Debug.Log ("Bye");
		Application.Quit ();
	}

	void Update(){
	}
	
	public void BotonHablaPulsado(){
		// The text is lower-cased before matching, so traduct keys match only if written in lower
		// case; when no key matches, the original text is spoken as typed.
		if(TraduceHabla(this.Frase.text.ToLower())==null) {
			Decir(this.Frase.text);
		}
		this.Frase.text = string.Empty;
	}

	public string TraduceHabla(string cual){
		string dicho = null;
		// Only the first key found in the text is used, and dictionary enumeration order decides
		// which key that is when the text holds several.
		foreach(string p in traduct.Keys){
			if (cual.Contains(p)){
				dicho=traduct[p];
				GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
				EasyTTSUtil.SpeechAdd(frase[traduct[p]].ToString());
				if(traduct[p]=="nombre") {Decir(Nombre);}
				// Both keys schedule Salir, which quits the application five seconds later.
				if(traduct[p]=="cerda" || traduct[p]=="adios") {Invoke("Salir",5.0f);}		//Sale del juego en 5 segundos.
				Debug.Log("mensaje encontrado: "+traduct[p]);
				break;
			}
		}
		return dicho;
	}
	
	void Start(){
		frase2 = new OrderedDictionary();
		frase = new Dictionary<string, string>();
		traduct = new Dictionary<string, string>();
		Nombre = PlayerPrefs.GetString ("Nombre");
		string Lenguaje="en-US";
		switch(Application.systemLanguage){
		    case SystemLanguage.English:Lenguaje= "en-US";break;
		    case SystemLanguage.Spanish:Lenguaje= "es-ES";break;
		    case SystemLanguage.Catalan:Lenguaje= "es-ES";break;
		    case SystemLanguage.Basque:Lenguaje= "es-ES";break;
			case SystemLanguage.Portuguese:Lenguaje= "pt-BR";break;
		    case SystemLanguage.French:Lenguaje= "fr-FR";break;
		    case SystemLanguage.German:Lenguaje= "de-DE";break;
			case SystemLanguage.Russian:Lenguaje= "ru-RU";break;
		    default:Lenguaje= "en-US";break;
		}
		LoadContent ();

		EasyTTSUtil.Initialize(Lenguaje);

		ContaIni=Time.time+1.0f;
	}

     void OnApplicationQuit() {
		EasyTTSUtil.Stop();
		PlayerPrefs.SetInt("YaDicho",0);
		PlayerPrefs.Save();
	}

	public static void LoadContent (){
		Debug.Log ("Idioma: "+Application.systemLanguage);
		// Catalan and Basque have no table of their own here, so they load the Spanish one, which
		// matches the es-ES locale Start picks for them.
		if (Application.systemLanguage == SystemLanguage.Catalan||Application.systemLanguage == SystemLanguage.Basque) {
			frase = Load(SystemLanguage.Spanish);
		} else {
			frase = Load(Application.systemLanguage);
		}
		// The English table replaces the loaded one when it holds fewer than two phrases,
		// including when no file could be read.
		if (frase.Count < 2) {
			frase = Load(SystemLanguage.English);
			return;
		}
	}
	
	public static Dictionary<string, string> Load(SystemLanguage language) {
		string path = "http://languages.example/apis/xmlapp/Languages/" + language.ToString() + ".xml";
		Debug.Log(path);
		bool error = false;
		XmlTextReader objXmlTextReader;

		try{
			objXmlTextReader = new XmlTextReader(path);
			// With XmlResolver set to null, the reader does not resolve external entities or DTDs.
			objXmlTextReader.XmlResolver = null;
		}
		catch (Exception){
			error = true;
			objXmlTextReader=null;
		}

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		if (!error) {
			try{
				xmlDoc.Load(objXmlTextReader);
			}
			catch (Exception){
				error = true;
			}
			objXmlTextReader.Close();
		}
		Dictionary<string, string> result = new Dictionary<string, string>();

		// Local copies are used only when the remote load failed and left the document empty: the
		// Assets path from filepath in the editor, a TextAsset under Resources/Languages
		// otherwise. A missing or empty file gives an empty table.
		if (error && xmlDoc.OuterXml.Length == 0) {
			if(Application.isEditor) {
				if (!new FileInfo(string.Format(filepath, language)).Exists) {
					return result;
				}
				xmlDoc.Load(string.Format(filepath, language));
			}else{
				TextAsset textAsset = Resources.Load("Languages/" + language.ToString()) as TextAsset;
				if (textAsset == null || string.IsNullOrEmpty(textAsset.text)) {
					return result;
				}
				xmlDoc.LoadXml(textAsset.text);
			}
		}

		XmlElement xmlRoot = xmlDoc.DocumentElement;
		foreach (XmlNode node in xmlRoot.ChildNodes) {
			if (node.Name == "phrase") {
				// For each phrase node, the first attribute is the key and the second is the
				// spoken text; a repeated key overwrites the earlier entry in result.
				result[node.Attributes[0].Value] = node.Attributes[1].Value;
				frase2.Add(node.Attributes[0].Value, node.Attributes[1].Value);
			}
			if (node.Name == "traduct") {
				// Each traduct node maps a keyword (first attribute) to a phrase key (second
				// attribute), which TraduceHabla then looks up in frase.
				traduct.Add(node.Attributes[0].Value, node.Attributes[1].Value);
			}
		}
		return result;
	}
	
	public void Habla(int n){
		if (frase == null) {
			return;
		}
		EasyTTSUtil.StopSpeech();
		if (n == 0) {
			// Zero means a random pick. The int overload of Random.Range excludes its maximum, so
			// the result runs from 0 to Count minus one, and entry 0 can only be reached by
			// chance.
			n=UnityEngine.Random.Range(0,frase.Count);
		}
		GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
		// frase2 is indexed by position in load order, not by key.
		EasyTTSUtil.SpeechAdd(frase2[n].ToString());
		Debug.Log (frase2[n].ToString());
	}

	public void Habla(string cual){
		GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
		EasyTTSUtil.SpeechAdd(frase[cual]);
		Debug.Log (frase[cual]);
	}
	public void Habla2(string cual){
		// Habla(string) indexes frase directly and throws KeyNotFoundException for an unknown key;
		// this version checks first and returns silently.
		if(!frase.ContainsKey(cual) || frase[cual]==null){return;}
		GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
		EasyTTSUtil.SpeechAdd(frase[cual]);
		Debug.Log (frase[cual]);
	}
	public void Decir(string quecosa){
		EasyTTSUtil.SpeechAdd( quecosa);
		GameObject.Find("unitychan").GetComponent<IdleChanger>().Habla();
		Debug.Log (quecosa);
	}

}
