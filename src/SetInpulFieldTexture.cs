using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetInpulFieldTexture : UIBehaviour
{


    public InputField inputField = null;

    /// <summary>
    /// Gives the inputfield's caret the default material with a white texture
    /// </summary>
    /// <remarks>
    /// this assumes the caret transform is named exactly the same as the GameObject + ' Input Caret'
    /// Format: [OBJECT.NAME] + Input Caret
    /// </remarks>
    System.Collections.IEnumerator Start()
    {
        // Waits one frame so the InputField has created its caret child before it is looked up.
        yield return null;

        if (inputField == null) { inputField = this.GetComponent<InputField>(); }
        if (inputField != null)
        {
            var rectTransform = inputField.transform.FindChild(inputField.transform.name + " Input Caret");
            // Gives the caret the default material with a white texture so it is drawn.
            rectTransform.GetComponent<CanvasRenderer>().SetMaterial(Graphic.defaultGraphicMaterial, Texture2D.whiteTexture);
        }
    }
}
