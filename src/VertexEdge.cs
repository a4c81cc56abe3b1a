/*
 * A plain data pair linking a Wall to the Pillar it connects to, set together by the two-argument
 * constructor.
 */
using UnityEngine;
using weltaNor;

public class VertexEdge {
    public Pillar ConnectedToPillar;
    public Wall ConnectedToWall;

    public VertexEdge()
    {
    }

    public VertexEdge(Wall w, Pillar p)
    {
        this.ConnectedToWall = w;
        this.ConnectedToPillar = p;
    }
    private void Start()
    {
    }
}
