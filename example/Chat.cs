using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public partial class Host
    {
        /// <summary>The chat entry: a nickname, then the chat (whose client is not in this code).</summary>
        static void ChatEntry()
        {
            MainCamera(new Vector3(0, 1, -10));
            entrachat entry = Add<entrachat>(Obj("entrachat"));
            entry.Chat = Panel("Chat", false);
            entry.Panel = Panel("Panel");
            entry.Loading = Panel("Loading", false);
            entry.nick = Add<InputField>(Ui("nick", entry.Panel.transform));
            Buttons(entry, entry.Panel.transform, "BtnEntraChat");
        }

        /// <summary>The map screen, with its rules panel shown first and closed by its button.</summary>
        static void MapScreen()
        {
            MainCamera(new Vector3(0, 1, -10));
            minterface map = Add<minterface>(Obj("minterface"));
            map.Mapa = Panel("Mapa");
            map.Rule = Panel("Rule");
            map.PanelOscuro = Panel("PanelOscuro", false);
            Button("CierraRule", (pressed, argument) => map.Rule.SetActive(false), map.Rule.transform);
            Buttons(map, map.Mapa.transform, "Retorno");
        }
    }
}
