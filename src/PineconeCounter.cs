/*
 * Holds the pinecone count and writes it into a child text mesh after every change; showCounter
 * and hideCounter toggle the text and the child pinecone sprite together.
 */
using UnityEngine;

public class PineconeCounter : MonoBehaviour {
    tk2dTextMesh        _countMesh;
    tk2dSprite          _pineconeSprite;
    int                 _count;

    // Use this for initialization
    void Start () {
        _pineconeSprite = GetComponentInChildren<tk2dSprite>();
        
        _countMesh      = GetComponentInChildren<tk2dTextMesh>();
        // _count starts at 0, so the display reads 0 until increaseCount or reduceCountBy changes
        // it.
        _countMesh.text = _count.ToString();
    }

    public void restart()
    {
        _count = 0;
        _countMesh.text = _count.ToString();
    }
    
    public void increaseCount()
    {
        _count += 1;
        _countMesh.text = _count.ToString();
    }
    
    public void reduceCountBy(int reduction)
    {
        _count -= reduction;
        _countMesh.text = _count.ToString();
    }

    public int currentCount()
    {
        return _count;
    }
    
    public void showCounter()
    {
        _countMesh.renderer.enabled = true;
        _pineconeSprite.renderer.enabled = true;   
    }
    
    public void hideCounter()
    {
        _countMesh.renderer.enabled = false;
        _pineconeSprite.renderer.enabled = false;
    }
}
