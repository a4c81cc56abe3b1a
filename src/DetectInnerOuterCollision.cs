/*
 * Projects points onto the wall side this cube belongs to, and records which placed GameObjects
 * belong to each product. NearestPoint picks the front or back texture "pos" markers of
 * MyParentWall by isBackCube and clamps the point onto the segment between them. AddProduct and
 * RemoveProduct share cartProductsList. A left click hides all bounding boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetectInnerOuterCollision : MonoBehaviour {
    public Wall MyParentWall;
    public Transform scaleit;
    public bool isBackCube;
    /// <summary>
    /// Keys stay only while their list is non-empty, because RemoveProduct deletes a key once its
    /// last object is gone.
    /// </summary>
    public Dictionary<weltaNor.Product, List<GameObject>> cartProductsList = new Dictionary<weltaNor.Product, List<GameObject>>();

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnMouseOver() {
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            rotateGizmoOfff.HideAllObjectsBoundingBox();
        }
    }

    public Vector3 NearestPoint(Vector3 pnt)
    {
        Vector3 lineStart; Vector3 lineEnd;
        Transform leftPos; Transform rightPos;
        if (isBackCube)
        {
            leftPos = MyParentWall.backTextureLeft.Find("pos");
            rightPos = MyParentWall.backTextureRight.Find("pos");
        } else
        {
            leftPos = MyParentWall.frontTextureLeft.Find("pos");
            rightPos = MyParentWall.frontTextureRight.Find("pos");
        }

        lineStart = leftPos.transform.position;
        lineEnd = rightPos.transform.position;

        ConfigStatics.PrintIt(lineStart+" , end pos :  "+lineEnd);
        ConfigStatics.PrintIt("this transform forward : " + transform.forward);

        // Example: start (0,0,0), end (4,0,0), pnt (6,2,0) gives projection 1.5, clamped to 1,
        // returning (4,0,0).
        Vector3 lineDirection = lineEnd - lineStart;
        Vector3 pointDirection = pnt - lineStart;
        float magnitude = Vector3.Magnitude(lineDirection);

        Vector3 normalizedLineDirection = lineDirection / magnitude;
        Vector3 normalizedPointDirection = pointDirection * (1.0f / magnitude);
        float scalarProjection = Vector3.Dot(normalizedLineDirection, normalizedPointDirection);

        // Clamping to 0..1 keeps the result between the two markers instead of on the infinite
        // line.
        if (scalarProjection < 0) scalarProjection = 0;
        else if (scalarProjection > 1) scalarProjection = 1;

        Vector3 resultingVector = lineDirection * scalarProjection;
        resultingVector = resultingVector + lineStart;

        return resultingVector;
    }

    public void SetRotation(Transform obj)
    {
    }

    public void AddProduct(weltaNor.Product savedProduct, GameObject newProductObject)
    {
        if (!cartProductsList.ContainsKey(savedProduct))
        {
            cartProductsList.Add(savedProduct, new List<GameObject>());
        }

        // The same object added twice is stored twice.
        cartProductsList[savedProduct].Add(newProductObject);        
    }

    public void RemoveProduct(weltaNor.Product savedProduct, GameObject removeProductObject)
    {
        if (cartProductsList.ContainsKey(savedProduct))
        {
            // List.Remove drops only the first matching entry; unknown products are ignored.
            cartProductsList[savedProduct].Remove(removeProductObject);
            if (cartProductsList[savedProduct].Count == 0)
            {
                cartProductsList.Remove(savedProduct);
            }
        }
    }
}
