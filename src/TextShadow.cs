/*
 * After each frame's updates, copies the parent's text and visibility onto the shadow at half the
 * parent's alpha.
 */
using UnityEngine;

public class TextShadow : MonoBehaviour
{
    private tk2dTextMesh _parent;
    private tk2dTextMesh _shadowText;

	void Start ()
    {
        _parent = transform.parent.GetComponent<tk2dTextMesh>();    
        _shadowText = transform.GetComponent<tk2dTextMesh>();
	}

	void LateUpdate ()
    {
        transform.renderer.enabled = transform.parent.renderer.enabled;

        float a = _parent.color.a * 0.5f;
        _shadowText.color = new Color(_shadowText.color.r, _shadowText.color.g, _shadowText.color.b, a);
        _shadowText.text = _parent.text;

	}
}
