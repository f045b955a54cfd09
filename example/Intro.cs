/*
 * Builds the intro menu: menuini gets its loading bar, panels, name field and toggles through its
 * fields, and its buttons and store buttons are wired to its methods. The two IAPButtons call the
 * methods listed in PaidCalls only on purchase success, so send refuses those names and buy is the
 * only path to them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The methods wired to the store buttons' success: only a paid purchase calls them.</summary>
        static readonly HashSet<string> PaidCalls = new HashSet<string> { "CompraPxRealizada", "CompraNoAdsRealizada" };

        /// <summary>The first scene: the menu, its panels, the music and the ad controller.</summary>
        static void Intro()
        {
            MainCamera(new Vector3(0, 1, -10));
            GameObject menuObject = Obj("menuini");
            AudioSource sound = Sound(menuObject);
            menuini menu = Add<menuini>(menuObject);
            Add<controlmusica>(Music("MusicaFondo", false));
            Add<Menu>(Obj("publicidadadmob"));

            menu.Loading = Panel("Loading");
            // The cast assumes the object from Ui has a RectTransform and would throw if it did
            // not. Barra and TextoCarga are children of Loading.
            menu.Barra = (RectTransform)Ui("Barra", menu.Loading.transform).transform;
            menu.TextoCarga = Label("TextoCarga", menu.Loading.transform);
            menu.PanelOpciones = Panel("PanelOpciones");
            menu.PanelOscuro = Panel("PanelOscuro");
            // The dark panel is tinted black at 20% alpha.
            menu.PanelOscuro.GetComponent<Image>().color = new Color(0, 0, 0, 0.2f);
            menu.PanelTienda = Panel("PanelTienda", false);

            GameObject name = Ui("Nombretx");
            menu.Nombretx = Add<InputField>(name);
            Add<SetInpulFieldTexture>(name).inputField = menu.Nombretx;
            Add<CanvasRenderer>(Ui("Nombretx Input Caret", name.transform));
            menu.tSonido = Add<Toggle>(Ui("tSonido"));
            // The listener ignores its on argument and reads tSonido.isOn, which SetToggle sets
            // before invoking.
            menu.tSonido.onValueChanged.AddListener((go, on) => sound.enabled = menu.tSonido.isOn);
            menu.tMusica = Add<Toggle>(Ui("tMusica"));
            menu.tMusica.onValueChanged.AddListener((go, on) => menu.MusicaOnOff());

            Buttons(menu, null, "BtnJugar", "BtnFacebook", "BtnTwitter", "BtnYoutube", "BtnMasJuegos", "BtnRate",
                "BtnDescargaOtraApp", "BtnChat", "BtnConectatres", "BtnOpciones", "BtnTienda");
            // The close buttons are children of their panels, so while a panel is inactive its
            // button is not visible and press cannot reach it.
            Buttons(menu, menu.PanelOpciones.transform, "CierraOpciones");
            Buttons(menu, menu.PanelTienda.transform, "CierraTienda");
            IAPButton points = Add<IAPButton>(Ui("Compra50000px", menu.PanelTienda.transform));
            points.productId = "50000px";
            // Success calls CompraPxRealizada and ignores the product; failure goes to
            // CompraFallo, which both store buttons share.
            points.onPurchaseComplete.Add(p => menu.CompraPxRealizada());
            points.onPurchaseFailed.Add(menu.CompraFallo);
            IAPButton noAds = Add<IAPButton>(Ui("CompraNoAds", menu.PanelTienda.transform));
            noAds.productId = "noads";
            noAds.onPurchaseComplete.Add(p => menu.CompraNoAdsRealizada());
            noAds.onPurchaseFailed.Add(menu.CompraFallo);
        }
    }
}
