/*
 * Adds a shadow or outline behind a TextMesh by stacking tinted copies of it. Start builds a
 * hidden template that copies this text's font settings and material in effectColor. It clones the
 * template once at shadowOffset, or eight times around the text, parents the clones to this object
 * and destroys the template. LateUpdate then copies any change of the text string to every clone;
 * later style changes are not passed on.
 */
using UnityEngine;

public class TextEffect : MonoBehaviour {
    private enum TextStyle {
        Shadow,
        Outline,
    }

    [SerializeField]
    private TextStyle textStyle;

    [SerializeField]
    private Color effectColor = Color.black;

    [SerializeField]
    //SHADOW OFFSET FOR SHADOWED TEXT
    private Vector3 shadowOffset = new Vector3(0, -0.1f, 0);

    [SerializeField]
    private float OutlineWidth = 1f;

    private TextMesh textMesh;
    private GameObject[] shadowMeshs;
    private GameObject textObject;

    /// <summary>
    /// Starts empty, so the first LateUpdate with non-empty text copies it to the clones once more.
    /// </summary>
    private string lastText = string.Empty;

    void Start() {
        BuildTextObject();
        textMesh = base.gameObject.GetComponent<TextMesh>();

        switch(textStyle) {
            case TextStyle.Outline:
                GenerateOutline();
                break;
            case TextStyle.Shadow:
                GenerateShadow();
                break;
        }

    }

    private void BuildTextObject() {
        textObject = new GameObject();
        textObject.AddComponent<TextMesh>();
        textObject.GetComponent<TextMesh>().text = base.GetComponent<TextMesh>().text;
        textObject.GetComponent<TextMesh>().anchor = base.GetComponent<TextMesh>().anchor;
        textObject.GetComponent<TextMesh>().alignment = base.GetComponent<TextMesh>().alignment;
        textObject.GetComponent<TextMesh>().fontSize = base.GetComponent<TextMesh>().fontSize;
        textObject.GetComponent<TextMesh>().fontStyle = base.GetComponent<TextMesh>().fontStyle;
        textObject.GetComponent<TextMesh>().font = base.GetComponent<TextMesh>().font;
        textObject.GetComponent<TextMesh>().color = effectColor;
        textObject.GetComponent<Renderer>().material = base.GetComponent<Renderer>().material;

        RendererSortingLayer rendererSortingLayer = GetComponent<RendererSortingLayer>();
        if(rendererSortingLayer != null) {
            textObject.GetComponent<Renderer>().sortingLayerName = rendererSortingLayer.sortingLayerName;
            // Order is one below the order in RendererSortingLayer's fields, so the copies draw
            // just behind the main text on the same layer. This reads the fields, not the
            // renderer, so it does not depend on which Start runs first. Without that component
            // the copies go to the Text layer at order -5.
            textObject.GetComponent<Renderer>().sortingOrder = rendererSortingLayer.orderInLayer - 1;    
        } else {
            textObject.GetComponent<Renderer>().sortingLayerName = "Text";
            textObject.GetComponent<Renderer>().sortingOrder = -5;
        }

        // The template stays invisible; each clone turns its own renderer back on after it is
        // created.
        textObject.GetComponent<Renderer>().enabled = false;
    }

    private void GenerateShadow() {
        shadowMeshs = new GameObject[1];

        shadowMeshs[0] = Instantiate(textObject, this.transform.position, Quaternion.identity) as GameObject;
        // The offset is added in world space before parenting, so this object's scale does not
        // affect it. The default moves the shadow 0.1 down.
        shadowMeshs[0].transform.position = shadowMeshs[0].transform.position + shadowOffset;
        shadowMeshs[0].name = "Text Shadow";
        shadowMeshs[0].transform.parent = this.transform;
        shadowMeshs[0].transform.localScale = new Vector3(1f, 1f, 1f);
        shadowMeshs[0].GetComponent<Renderer>().enabled = true;

        // The template only serves as a source for Instantiate and is discarded once the clones
        // exist.
        Destroy(textObject);
    }

    private void GenerateOutline() {
        shadowMeshs = new GameObject[8];

        // depth is fixed at 1, so each copy sits 0.05 × OutlineWidth away on x, y or both. An
        // OutlineWidth of 2 gives 0.1 units.
        float depth = 1f;

        shadowMeshs[0] = Instantiate(textObject, transform.position + new Vector3(0.05f*OutlineWidth*depth, 0, 0), Quaternion.identity) as GameObject;
        shadowMeshs[1] = Instantiate(textObject, transform.position + new Vector3(-0.05f*OutlineWidth*depth, 0, 0), Quaternion.identity) as GameObject;
        shadowMeshs[2] = Instantiate(textObject, transform.position + new Vector3(0, 0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;
        shadowMeshs[3] = Instantiate(textObject, transform.position + new Vector3(0, -0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;
        shadowMeshs[4] = Instantiate(textObject, transform.position + new Vector3(0.05f*OutlineWidth*depth, 0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;
        shadowMeshs[5] = Instantiate(textObject, transform.position + new Vector3(-0.05f*OutlineWidth*depth, 0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;
        shadowMeshs[6] = Instantiate(textObject, transform.position + new Vector3(0.05f*OutlineWidth*depth, -0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;
        shadowMeshs[7] = Instantiate(textObject, transform.position + new Vector3(-0.05f*OutlineWidth*depth, -0.05f*OutlineWidth*depth, 0), Quaternion.identity) as GameObject;

        for(int i = 0; i < 8; i++) {
            shadowMeshs[i].transform.localScale = Vector3.zero;
            shadowMeshs[i].transform.parent = this.transform;
            // Local scale is set to one after parenting, so each copy takes on the main text's
            // size while keeping its world-space offset.
            shadowMeshs[i].transform.localScale = Vector3.one;
            shadowMeshs[i].GetComponent<Renderer>().enabled = true;
        }

        Destroy(textObject);
    }

    void LateUpdate() {
        // Text is copied only when it has changed since the last frame.
        if(textMesh.text != lastText) {
            for(int i = 0; i < shadowMeshs.Length; i++) {
                shadowMeshs[i].GetComponent<TextMesh>().text = textMesh.text;
            }
        }
        lastText = textMesh.text;
    }	
}
