/*
 * Runs a points-based item shop whose ownership, equipped state and balance all live in
 * PlayerPrefs. Start picks a language row from the system language, seeds any missing keys and
 * clones one UI row per sprite from the PTienda template. Each row's button is renamed to its item
 * index, so BotonTiendaPulsado can parse that index and, depending on the button's label, either
 * buy the item through Compra or toggle it through Fijar. Glasses and hats are kept as bitmasks
 * and numbered "current" keys. Every other item has its own key, where 0 means not owned, 1 means
 * owned and 3 means owned and set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class tienda1 : MonoBehaviour {

	public AudioClip Beep;
	public GUISkin SkinPrin;
	public GUISkin OtroSkin;
	public Texture2D cabecera;
	public Texture2D fondoicon;

	/// <summary>
	/// Static, so every instance shares it; Start sets it to true before building the rows.
	/// </summary>
	public static bool Oculta;

	/// <summary>
	/// Scale derived from screen density in Start; stays 1.0 below 144 dpi.
	/// </summary>
	float scrfactor=1.0f;
	Vector2 scrollPosition=Vector2.zero;

	/// <summary>
	/// Row index into frases and productos; 1 is the English row and also the fallback for
	/// languages Start does not list.
	/// </summary>
	int idioma=1;
	/// <summary>
	/// One row per language, matching the idioma values set in Start. Columns are 0 the buy label,
	/// 1 close, 2 the already-owned text, 3 sell and 4 the set label. BotonTiendaPulsado compares a
	/// button's text against column 0, so labels must differ between columns 0 and 4 within a row.
	/// </summary>
	string[,]frases={{"Comprar","Salir","lo tienes","Vender","Fijar"},    //0 Esp
			  {"Buy","Close","you got it","Sell","Set"},           //1 Eng
			  {"acheter","Sortez","vous l'avez","Vendre","Fixé"},  //2 Fra
			  {"kaufen","herausgehen","Sie haben es","verkaufen","setzen"},   //3 Ger
			  {"купить","выйти","Вы получили это","продать","указан"},        //4 Rus
			  {"Sprzedam","Zostaw","masz go","sprzedać","Ustaw"},             //5 Pol
			  {"Compre","Deixar","Você entendeu","Vender","Defina"},          //6 Por
			  {"Compra","Lasciare","Avete ottenuto","Vendere","Fissare"},     //7 Ita
			  {"買う","去る","あなたはそれを得た","販売","ピンナップ"}          //8 Jap
	};
	
	/// <summary>
	/// Rows follow idioma and columns follow the item index used by precios, imagenes, HayStock,
	/// Compra and Fijar.
	/// </summary>
	string[,] productos = {{"Gafas 1","Gafas 2","Gafas 3","Sombrero Santa","Sombrero Bruja","Sombrero Tela","Gorro Fiesta","LoL Mask","Bunny Mask Bio","Bañador","Camisón","Vaquero largo","Traje moto","Ropa interior blanca","Ropa interior negra","Dragon","Gatito","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Gatito", "Tatoo skin"},
			   {"Glasses 1","Glasses 2","Glasses 3","Santa Hat","Witch Hat","Hat","Party Hat","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"},                           //EN
			   {"Lunettes 1","Lunettes 2","Lunettes 3","Santa Hat","Chapeau de sorcière","Chapeau","Chapeau de fête","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"}, //Fr
			   {"Brille 1","Brille 2","Brille 3","Santa Hat","Hexe-Hut","Hat Stoff","Party-Hut","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"},                                      //Ger
			   {"Очки 1","Очки 2","Очки 3","Санта-Hat","Ведьма Hat","Шляпа Ткань","Партия Hat","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"},                     //Ru
			   {"Okulary 1","Okulary 2","Okulary 3","Czapka","Czarownica kapelusz","Hat Fabric","Kapelusz","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"},          //Pol
			   {"Óculos 1","Óculos 2","Óculos 3","Chapéu Pai Natal","Chapéu da bruxa","Chapéu de Tecido","Chapéu de Festa","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"}, //Por
			   {"Occhiali 1","Occhiali 2","Occhiali 3","Cappello Natale","Strega Cappello","Cappello","Cappello partito","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Tatoo skin","Dragon","Kitty","Tatoo skin"},                             //Ita
			   {"メガネ 1","メガネ 2","メガネ 3","サンタクロースの帽子","魔女の帽子","ファブリックハット","パーティーハット","LoL Mask","Bunny Mask Bio","Swimsuit","Nightgown","Long jeans","Motorcycle suit","White underwear","Black underwear","Dragon","Kitty","Top less black","Top less white","Natural dress","Skull dress","Dragon","Kitty","Tatoo skin"} //Jap
	};
	string[] categ={"Gafas","Gafas","Gafas","Sombreros","Sombreros","Sombreros","Sombreros","Cintapelo","Falda", "Chaqueta","Vestidos","Espada","Arco","Orejas","Máscara","Mascara","Golden Totoro","Vestido"};
	
	/// <summary>
	/// Price per item index; it has 23 entries, so imagenes may hold at most 23 sprites or
	/// CreaElementosTienda indexes past the end.
	/// </summary>
	int [] precios={3000,2000,2000,1000,3000,4000,3000,7000,7000,30000,60000,15000,25000,
			60000,70000,95000,95000,95000,95000,250000,100000,0,0};

	/// <summary>
	/// In-memory copy of the "puntos" balance, reloaded from PlayerPrefs by RefrescaPuntos and
	/// Compra before each use.
	/// </summary>
	int Mispuntos;

	Vector2 startTouch = Vector2.zero;
	int PuntosAntes;

	/// <summary>
	/// Message left by Compra: empty on success, " need N" when short of points, or a space plus
	/// frases column 2 when the item is already owned.
	/// </summary>
	string sError;

	bool isDragging;

	/// <summary>
	/// One sprite per shop row; its length sets how many rows CreaElementosTienda creates.
	/// </summary>
	public Sprite[]imagenes;

	/// <summary>
	/// Template row that gets cloned for each item and then deactivated.
	/// </summary>
	public GameObject PTienda;

	public Text Mensaje;
	public Text PuntosTotales;

	/// <summary>
	/// Button handler for a shop row. It works only because CreaElementosTienda renamed the button
	/// to its item index; any other name makes int.Parse throw.
	/// </summary>
	public void BotonTiendaPulsado(GameObject obj)
	{
		// Reloads the balance and writes it into Mensaje, which the branches below then overwrite.
		RefrescaPuntos();
		int cual=int.Parse(obj.transform.name);
		// The label decides the action: the buy label means not owned yet, and anything else (the
		// set label) means owned.
		if (obj.GetComponentInChildren<Text>().text == frases [idioma,0] ) // comprar
		{
			if (Compra(cual))
				obj.GetComponentInChildren<Text>().text = frases [idioma,4];
			// On success sError is empty, so the message is cleared.
			Mensaje.text = sError;
		}else
		{
			// Toggles whether the item is worn, then shows its name as feedback.
			Fijar(cual);
			Mensaje.text = productos[idioma,cual];
		}

	}


	/// <summary>
	/// Loads the balance and shows it in both text fields.
	/// </summary>
	public void RefrescaPuntos()
	{
		// On first run there is no key, so the balance is seeded with 88888888 and stored at once;
		// later calls read the stored value.
		if(PlayerPrefs.HasKey("puntos"))Mispuntos=PlayerPrefs.GetInt("puntos");else {
			Mispuntos=88888888;
			PlayerPrefs.SetInt("puntos",Mispuntos);
		}

		Mensaje.text=Mispuntos.ToString();
		PuntosTotales.text = Mispuntos.ToString();
	}

	// Use this for initialization
	void Start () {
		// Defaults to English; any system language not listed below keeps row 1.
		idioma=1;
		if (Application.systemLanguage==SystemLanguage.English)idioma=1;
		else if (Application.systemLanguage==SystemLanguage.Spanish)idioma=0;
		else if (Application.systemLanguage==SystemLanguage.Catalan)idioma=0;
		else if (Application.systemLanguage==SystemLanguage.Basque)idioma=0;
		else if (Application.systemLanguage==SystemLanguage.French)idioma=2;
		else if (Application.systemLanguage==SystemLanguage.Dutch)idioma=1;
		else if (Application.systemLanguage==SystemLanguage.German)idioma=3;
		else if (Application.systemLanguage==SystemLanguage.Russian)idioma=4;
		else if (Application.systemLanguage==SystemLanguage.Polish)idioma=5;
		else if (Application.systemLanguage==SystemLanguage.Portuguese)idioma=6;
		else if (Application.systemLanguage==SystemLanguage.Italian)idioma=7;
		else if (Application.systemLanguage==SystemLanguage.Japanese)idioma=8;
		
		// Screen.dpi can be 0 when unknown. That case skips the division and then falls into the
		// below-144 branch, so scrfactor ends at 1.0. For example, 288 dpi gives 2*288/288 = 2.0,
		// and 216 dpi gives 1.5.
		float dpi= Screen.dpi;
		if ( dpi != 0)
			scrfactor=2.0f*dpi/288.0f;
		if (dpi < 144)
			scrfactor =1.0f;
		


		RefrescaPuntos ();
		// This clamp changes only the field; the stored "puntos" value is left as it is.
		if(Mispuntos<0)Mispuntos=0;



		// Each block seeds a key only when it is missing, so saved progress is never overwritten.
		// These keys must exist before CreaElementosTienda calls HayStock.
		if (!PlayerPrefs.HasKey("Gafas")){
			PlayerPrefs.SetInt ("Gafas",0);
			PlayerPrefs.SetInt("GafaActual",0);
		}

		if (!PlayerPrefs.HasKey("Sombreros")){
			PlayerPrefs.SetInt ("Sombreros",0);
			PlayerPrefs.SetInt("SombreroActual",0);
		}

		if (!PlayerPrefs.HasKey("Swimsuit")){
			PlayerPrefs.SetInt ("Swimsuit",0);
		}
		
		if (!PlayerPrefs.HasKey("Nightgown")){
			PlayerPrefs.SetInt ("Nightgown",0);
		}

		if (!PlayerPrefs.HasKey("Jeans")){
			PlayerPrefs.SetInt ("Jeans",0);
		}

		if (!PlayerPrefs.HasKey("Motorcyclesuit")){
			PlayerPrefs.SetInt ("Motorcyclesuit",0);
		}
		
		if (!PlayerPrefs.HasKey("Sujeblanco")){
			PlayerPrefs.SetInt ("Sujeblanco",0);
		}

		if (!PlayerPrefs.HasKey("Sujenegro")){
			PlayerPrefs.SetInt ("Sujenegro",0);
		}

		if (!PlayerPrefs.HasKey("Toplessblack")){
			PlayerPrefs.SetInt ("Toplessblack",0);
		}

		if (!PlayerPrefs.HasKey("Toplesswhite")){
			PlayerPrefs.SetInt ("Toplesswhite",0);
		}

		if (!PlayerPrefs.HasKey("Natural")){
			PlayerPrefs.SetInt ("Natural",0);
		}

		// Unlike the others, this group starts at 1, with 1 as the current choice.
		if (!PlayerPrefs.HasKey("Vestidos")){
			PlayerPrefs.SetInt ("Vestidos",1);
			PlayerPrefs.SetInt("VestidoActual",1);
		}
		if (!PlayerPrefs.HasKey("Orejas")){
			PlayerPrefs.SetInt ("Orejas",0);
		}
		if (!PlayerPrefs.HasKey("Mascara")){
			PlayerPrefs.SetInt ("Mascara",0);
		}
		if (!PlayerPrefs.HasKey("MascaraBio")){
			PlayerPrefs.SetInt ("MascaraBio",0);
		}
		if (!PlayerPrefs.HasKey("totoro")){
			PlayerPrefs.SetInt ("totoro",0);
		}
		
		if (!PlayerPrefs.HasKey("dragon")){
			PlayerPrefs.SetInt ("dragon",0);
		}
		if (!PlayerPrefs.HasKey("gatito")){
			PlayerPrefs.SetInt ("gatito",0);
		}
		if (!PlayerPrefs.HasKey("tatoo")){
			PlayerPrefs.SetInt ("tatoo",0);
		}

		// Must run after the seeding above, because HayStock reads the keys while rows are built.
		Oculta = true;
		CreaElementosTienda();
	}

	/// <summary>
	/// Builds one row for each sprite, stacked downward from the template's position.
	/// </summary>
	void CreaElementosTienda()
	{
		float bajada = 0.0f;
		for (int l=0; l<imagenes.Length ; l++) {
			
			GameObject o = Instantiate (PTienda);
			
			// Parenting the clone under the template's parent and copying the local scale keeps
			// each clone in the same layout space.
			o.transform.parent = PTienda.transform.parent;
			
			o.transform.localScale =	PTienda.transform.localScale;
			
			Vector3 posicion = PTienda.transform.localPosition;
			posicion.y  -= bajada;

			o.transform.localPosition = posicion;
			
			// Each row sits 144 units below the previous one, so row 3 is 432 units below the
			// template.
			bajada+=144;
		
				o.transform.FindChild("Text").GetComponent<Text>().text = productos[idioma,l];
			
			
			o.transform.FindChild("TxtPrize").GetComponent<Text>().text = precios[l].ToString();

			
			o.transform.FindChild("Image").GetComponent<Image>().sprite = imagenes[l];




			// Owned items get the set label and a black button; all others get the buy label.
			if (HayStock(l))
			{
				o.transform.FindChild("BtnCompra").GetComponentInChildren<Text>().text = frases [idioma,4];
				o.transform.FindChild("BtnCompra").GetComponent<Image>().color= new Color(0.0f,0.0f,0.0f);
			}else
			o.transform.FindChild("BtnCompra").GetComponentInChildren<Text>().text = frases [idioma,0];

				// The button is renamed to the row index; BotonTiendaPulsado depends on this name.
				o.transform.FindChild("BtnCompra").transform.name= l.ToString();
			
			
		}


		// The template is hidden only after the loop, because every clone copies its state.
		PTienda.SetActive (false);

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Reports whether item n counts as owned. It starts at true and clears only if n has a check
	/// whose flag is 0. Indices with no check, such as 21 and 22, therefore always report owned. A
	/// set item stores 3, and 3 &amp; 1 = 1, so set items still count as owned.
	/// </summary>
	bool HayStock(int n)
	{
		bool salida=true;
		int vaux = 0;

		// Glasses 0, 1 and 2 map to bits 1, 2 and 4 of one mask; a mask of 5 means items 0 and 2
		// are owned.
		vaux=PlayerPrefs.GetInt("Gafas");

		if ((n==0)&&((vaux&1)==0))salida=false;
		if ((n==1)&&((vaux&2)==0))salida=false;
		if ((n==2)&&((vaux&4)==0))salida=false;

				// Hats 3 to 6 use bits 1, 2, 4 and 8 of a separate mask.
				vaux = PlayerPrefs.GetInt ("Sombreros");

		if ((n==3)&&((vaux&1)==0))salida=false;
		if ((n==4)&&((vaux&2)==0))salida=false;
		if ((n==5)&&((vaux&4)==0))salida=false;
		if ((n==6)&&((vaux&8)==0))salida=false;

		
		
		if ((n==9))
		{
			vaux= PlayerPrefs.GetInt("Swimsuit");	
			if ((vaux&1)==0)salida=false;
		}

		vaux=PlayerPrefs.GetInt("Nightgown");
		
		if ((n==10))
		{
			vaux= PlayerPrefs.GetInt("Nightgown");	
			if ((vaux&1)==0)salida=false;
		}
		
		
		if ((n==11))
		{
			vaux= PlayerPrefs.GetInt("Jeans");	
			if ((vaux&1)==0)salida=false;
		}



		if ((n==12))
		{
			vaux= PlayerPrefs.GetInt("Motorcyclesuit");	
			if ((vaux&1)==0)salida=false;
		}



		if ((n==13))
		{
			vaux= PlayerPrefs.GetInt("Sujeblanco");	
			if ((vaux&1)==0)salida=false;
		}


		
		if ((n==14))
		{
			vaux= PlayerPrefs.GetInt("Sujenegro");	
			if ((vaux&1)==0)salida=false;
		}


		if ((n==17))
		{
			vaux= PlayerPrefs.GetInt("Toplessblack");	
			if ((vaux&1)==0)salida=false;
		}
		
		
		if ((n==18))
		{
			vaux= PlayerPrefs.GetInt("Toplesswhite");	
			if ((vaux&1)==0)salida=false;
		}

		if ((n==19))
		{
			vaux= PlayerPrefs.GetInt("Natural");	
			if ((vaux&1)==0)salida=false;
		}


		
		if (n==20)
		{
			vaux= PlayerPrefs.GetInt("tatoo");	
			if ((vaux&1)==0)salida=false;
		}


		

		if ((n==7))
		{
			vaux= PlayerPrefs.GetInt("Mascara");	
			if ((vaux&1)==0)salida=false;
		}

		if ((n==8))
		{
			vaux= PlayerPrefs.GetInt("MascaraBio");	
			if ((vaux&1)==0)salida=false;
		}


		if ((n==15))
		{
			vaux= PlayerPrefs.GetInt("dragon");	
			if ((vaux&1)==0)salida=false;
		}

		if ((n==16))
		{
			vaux= PlayerPrefs.GetInt("gatito");	
			if ((vaux&1)==0)salida=false;
		}


		return salida;
	}

	/// <summary>
	/// Buys item cual. It checks the balance first and ownership second, and writes to PlayerPrefs
	/// only when both pass. It returns false with sError set in either failure case.
	/// </summary>
	public bool Compra(int cual)
	{

		GetComponent<AudioSource> ().PlayOneShot (Beep);

		int cu = cual;
		int cuantos=0;

		// A missing key counts as 0 here, unlike RefrescaPuntos, which seeds a large balance.
		if (PlayerPrefs.HasKey("puntos"))Mispuntos=PlayerPrefs.GetInt("puntos");else		Mispuntos=0;

		Mispuntos -= precios [cu];

		// Example: with 1500 points, item 0 costs 3000, leaving -1500, so sError becomes " need
		// 1500" and the points are restored.
		if (Mispuntos < 0) 
		{
			sError = " need " + (-Mispuntos).ToString (); 
			Mispuntos += precios [cu];
			return false;
		}
		else{
			// The display already shows the reduced balance before the owned check below. That
			// check can still refund the points and return false.
			PuntosTotales.text = Mispuntos.ToString();
			sError = string.Empty;
		}
		
		int vaux =PlayerPrefs.GetInt("Gafas");
		int sombreros =PlayerPrefs.GetInt("Sombreros");
		int vestidos =PlayerPrefs.GetInt("Vestidos");
		// Runs before any ownership flag in the switch changes.
		GameObject.Find ("Interface").GetComponent<Interface> ().ColocaObjetos ();
		switch (cu) {
			
		case 0:
			// Already owned: refund, report it and return without touching storage. The new
			// balance and the updated mask are saved together only in the else branch.
			if ((vaux & 1) == 1) {
				Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				vaux|=1;
				PlayerPrefs.SetInt ("Gafas", vaux);

			}	
			
			break;
		case 1:
			if ((vaux & 2) == 2) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				vaux|=2;
				PlayerPrefs.SetInt ("Gafas", vaux);

			}	
			
			break;
		case 2:
			if ((vaux & 4) == 4) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				vaux|=4;
				PlayerPrefs.SetInt ("Gafas", vaux);

			}	
			
			break;


		case 3:
			if ((sombreros & 1) == 1) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				sombreros|=1;
				PlayerPrefs.SetInt ("Sombreros", sombreros);
				
			}	
			
			break;
		case 4:
			if ((sombreros & 2) == 2) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				sombreros|=2;
				PlayerPrefs.SetInt ("Sombreros", sombreros);
				
			}	
			
			break;
		case 5:
			if ((sombreros & 4) == 4) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				sombreros|=4;
				PlayerPrefs.SetInt ("Sombreros", sombreros);
				
			}	
			
			break;
		case 6:
			if ((sombreros & 8) == 8) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				
				sombreros|=8;
				PlayerPrefs.SetInt ("Sombreros", sombreros);
				
			}	
			
			break;

			
		case 9:
			
			// For single-key items, any positive value means owned, whether 1 (owned) or 3 (set).
			if (PlayerPrefs.GetInt("Swimsuit")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Swimsuit", 1);
				
			}	
			
			break;
			
		case 10:
			if (PlayerPrefs.GetInt("Nightgown")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Nightgown", 1);
				
			}	
			
			break;
			
		case 11:
			if (PlayerPrefs.GetInt("Jeans")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Jeans", 1);
				
			}	
			
			break;
			
		case 12:
			if (PlayerPrefs.GetInt("Motorcyclesuit")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Motorcyclesuit", 1);
				
			}	
			
			break;
			
		case 13:
			if (PlayerPrefs.GetInt("Sujeblanco")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Sujeblanco", 1);
				
			}	
			
			break;
			
		case 14:
			if (PlayerPrefs.GetInt("Sujenegro")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Sujenegro", 1);
				
			}	
			
			break;
		case 17:// top less black
			if (PlayerPrefs.GetInt("Toplessblack")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Toplessblack", 1);
				
			}	
			
			break;
			
		case 18:// Top less white
			if (PlayerPrefs.GetInt("Toplesswhite")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Toplesswhite", 1);
				
			}	
			
			break;

		
		case 20:
			if (PlayerPrefs.GetInt("tatoo")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("tatoo", 1);
				
			}	
			
			break;
			

		case 7:
			if (PlayerPrefs.GetInt("Mascara")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Mascara", 1);
				
			}	
			
			break;



		case 8:
			if (PlayerPrefs.GetInt("MascaraBio")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("MascaraBio", 1);
				
			}	
			
			break;

		case 19:// Natural
			if (PlayerPrefs.GetInt("Natural")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("Natural", 1);
				
			}	
			
			break;
		case 15:
			if (PlayerPrefs.GetInt("dragon")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("dragon", 1);
				
			}	
			
			break;


		case 16:
			if (PlayerPrefs.GetInt("gatito")>0) {Mispuntos+=precios[cu];
				sError =" "+ frases [idioma, 2];
				return false;}
			else{
				PlayerPrefs.SetInt ("puntos", Mispuntos);
				
				PlayerPrefs.SetInt ("gatito", 1);
				
			}	
			
			break;
			

		}
		// Reached on success. Indices with no case, such as 21 and 22, arrive here too without
		// writing the balance or a flag, yet still return true.
		PlayerPrefs.Save ();

		return true;
	}

	/// <summary>
	/// Returns every owned clothing key (9 to 14 and 17 to 19) to plain owned, 1, which clears the
	/// set state of whichever one held 3. Unowned keys at 0 stay 0.
	/// </summary>
	void DesfijaVestidos()
	{
		if (PlayerPrefs.GetInt ("Swimsuit")>0) {
			PlayerPrefs.SetInt("Swimsuit",1);
		}
		if (PlayerPrefs.GetInt ("Nightgown")>0) {
			PlayerPrefs.SetInt("Nightgown",1);
		}
		if (PlayerPrefs.GetInt ("Jeans")>0) {
			PlayerPrefs.SetInt("Jeans",1);
		}
		if (PlayerPrefs.GetInt ("Motorcyclesuit")>0) {
			PlayerPrefs.SetInt("Motorcyclesuit",1);
		}
		if (PlayerPrefs.GetInt ("Sujeblanco")>0) {
			PlayerPrefs.SetInt("Sujeblanco",1);
		}
		
		if (PlayerPrefs.GetInt ("Sujenegro")>0) {
			PlayerPrefs.SetInt("Sujenegro",1);
		}
		
		if (PlayerPrefs.GetInt ("Toplessblack")>0) {
			PlayerPrefs.SetInt("Toplessblack",1);
		}
		if (PlayerPrefs.GetInt ("Toplesswhite")>0) {
			PlayerPrefs.SetInt("Toplesswhite",1);
		}
		if (PlayerPrefs.GetInt ("Natural")>0) {
			PlayerPrefs.SetInt ("Natural", 1);
		}
	}
	/// <summary>
	/// Toggles whether item pp is worn, then calls ColocaObjetos. Glasses and hats store a 1-based
	/// slot in a shared current key, so choosing another item of the same group replaces the
	/// previous one. Clothing stores 3 in its own key. The remaining accessories flip independently
	/// between 1 and 3.
	/// </summary>
	public void Fijar(int pp)
	{
		int cu = pp;
		GetComponent<AudioSource> ().PlayOneShot (Beep);
		switch (cu) {
			
		case 0:
			
			// Item 0 is slot 1: pressing it when it is current clears the slot to 0, and otherwise
			// makes it current.
			if (PlayerPrefs.GetInt ("GafaActual") ==1) {
				PlayerPrefs.SetInt ("GafaActual",0);
			}else{
				PlayerPrefs.SetInt ("GafaActual",1);
			}
			
			break;
		case 1:
			
			if (PlayerPrefs.GetInt ("GafaActual") ==2) {
				PlayerPrefs.SetInt ("GafaActual",0);
			}else{
				PlayerPrefs.SetInt ("GafaActual",2);
			}
			
			break;
		case 2:
			
			if (PlayerPrefs.GetInt ("GafaActual") ==3) {
				PlayerPrefs.SetInt ("GafaActual",0);
			}else{
				PlayerPrefs.SetInt ("GafaActual",3);
			}
			
			break;



		case 3:
			
			if (PlayerPrefs.GetInt ("SombreroActual") ==1) {
				PlayerPrefs.SetInt ("SombreroActual",0);
			}else{
				
				
				
				
				
				PlayerPrefs.SetInt ("SombreroActual",1);
			}
			
			break;
		case 4:
			
			if (PlayerPrefs.GetInt ("SombreroActual") ==2) {
				PlayerPrefs.SetInt ("SombreroActual",0);
			}else{
				PlayerPrefs.SetInt ("SombreroActual",2);
			}
			
			break;
		case 5:
			
			if (PlayerPrefs.GetInt ("SombreroActual") ==3) {
				PlayerPrefs.SetInt ("SombreroActual",0);
			}else{
				PlayerPrefs.SetInt ("SombreroActual",3);
			}
			
			break;
		case 6:
			
			if (PlayerPrefs.GetInt ("SombreroActual") ==4) {
				PlayerPrefs.SetInt ("SombreroActual",0);
			}else{
				PlayerPrefs.SetInt ("SombreroActual",4);
			}
			
			break;

		case 9:
			
			// Pressing a clothing item that is already set clears all clothing through
			// DesfijaVestidos. Otherwise only this key becomes 3, and other clothing keys keep
			// their values.
			if (PlayerPrefs.GetInt ("Swimsuit") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Swimsuit",3);
			}
			
			break;
			
		case 10:
			if (PlayerPrefs.GetInt ("Nightgown") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Nightgown",3);
			}
			
			break;
		case 11:
			if (PlayerPrefs.GetInt ("Jeans") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Jeans",3);
			}
			
			break;
		case 12:
			if (PlayerPrefs.GetInt ("Motorcyclesuit") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Motorcyclesuit",3);
			}
			
			break;
		case 13:
			if (PlayerPrefs.GetInt ("Sujeblanco") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Sujeblanco",3);
			}
			
			break;
		case 14:
			if (PlayerPrefs.GetInt ("Sujenegro") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Sujenegro",3);
			}
			
			break;

		case 17:// toplesss black
			if (PlayerPrefs.GetInt ("Toplessblack") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Toplessblack",3);
			}
			
			break;
		case 18:
			if (PlayerPrefs.GetInt ("Toplesswhite") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Toplesswhite",3);
			}
			
			break;
		case 19:
			if (PlayerPrefs.GetInt ("Natural") ==3) {
				DesfijaVestidos();
			}else{
				PlayerPrefs.SetInt ("Natural", 3);
			}
			
			break;

		case 20:
			// Accessories do not share a slot; each one toggles only its own key between 1 and 3.
			if (PlayerPrefs.GetInt ("tatoo") ==3) {
				PlayerPrefs.SetInt ("tatoo",1);
			}else{
				PlayerPrefs.SetInt ("tatoo",3);
			}
			
			break;
		case 7:
			if (PlayerPrefs.GetInt ("Mascara") ==3) {
				PlayerPrefs.SetInt ("Mascara",1);
			}else{
				PlayerPrefs.SetInt ("Mascara",3);
			}
			
			break;
		case 8:
			if (PlayerPrefs.GetInt ("MascaraBio") ==3) {
				PlayerPrefs.SetInt ("MascaraBio",1);
			}else{
				PlayerPrefs.SetInt ("MascaraBio",3);
			}
			
			break;

		case 15:
			if (PlayerPrefs.GetInt ("dragon") ==3) {
				PlayerPrefs.SetInt ("dragon",1);
			}else{
				PlayerPrefs.SetInt ("dragon",3);
			}
			
			break;
		case 16:
			if (PlayerPrefs.GetInt ("gatito") ==3) {
				PlayerPrefs.SetInt ("gatito",1);
			}else{
				PlayerPrefs.SetInt ("gatito",3);
			}
			
			break;
			
		}

		// Called after the new state is stored. PlayerPrefs.Save is not called here, unlike in
		// Compra.
		GameObject.Find ("Interface").GetComponent<Interface> ().ColocaObjetos ();

	}
}
