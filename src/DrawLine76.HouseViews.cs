/*
 * Rebuilds the wall objects of a drawn house whenever its outline points change, and carries each
 * wall's settings across the rebuild. Each routine reverses a copy of the outline point list so
 * that wall n gets pillar points 2n and 2n+1. It then asks setCubePoint2 for four corner points
 * per wall, keyed by cube index, and makes or re-meshes one wall with its measurement text for
 * each entry. Before destroying walls, callers snapshot them into savedList through
 * SaveScene.StoreWallsNew. Each rebuilt wall then finds the snapshot whose pillar points equal its
 * own and copies back thickness, visibility, name, textures, materials, colours, attached products
 * and cart entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using weltaNor;
using UnityEngine;

public partial class DrawLine76 : MonoBehaviour {

    /// <summary>
    /// Re-meshes the walls already in cubeList from the current outline without destroying them.
    /// When ifLoadWall is true, it also gives each wall back the savedList entry whose pillar
    /// points match its own. It does nothing when cubeList is empty, and any exception is only
    /// logged, which leaves the walls after the failing one untouched.
    /// </summary>
    private void drawDesignHouse(List<Vector3> linePointContainer, bool ifLoadWall = false)
    {
        List<SaveXML.SaveWallNewLocal> list = new List<SaveXML.SaveWallNewLocal>();
        List<Vector3> list2 = new List<Vector3>();
        // Reversed copy of the outline. For points A,B,C,D it holds D,C,B,A, so the wall at walk
        // position 0 gets pillar points D and C and the wall at position 1 gets B and A.
        for (int i = linePointContainer.Count - 1; i > -1; i--)
        {
            list2.Add(linePointContainer[i]);
        }
        list.Clear();
        // The snapshot list is only read when savedList holds entries; otherwise list stays empty
        // and no wall can match a saved state.
        if (this.savedList.Count > 0)
        {
            list = this.savedList;
        }
        try
        {
            if (this.cubeList.Count > 0)
            {
                ArrayList huiLuPoint = new ArrayList();
                base.StartCoroutine(this.getAllHuiLu(linePointContainer, huiLuPoint));
                ArrayList pointSequence = this.getPointSequence(huiLuPoint, this.lineList);
                // Each value in this Hashtable is a list of at least four corner points, keyed by
                // the index of the wall in cubeList.
                Hashtable cubePoint = this.setCubePoint2(linePointContainer, this.lineList);
                this.delAllText();
                List<Wall_New> list3 = new List<Wall_New>();
                ArrayList arrayList2 = new ArrayList();
                for (int j = 0; j < this.cubeList.Count; j++)
                {
                    arrayList2.Add(this.cubeList[j]);
                }
                for (int k = 0; k < this.cubeList.Count; k++)
                {
                    GameObject gameObject = (GameObject)this.cubeList[k];
                    if (gameObject.GetComponent<Wall_New>() != null)
                    {
                        list3.Add(gameObject.GetComponent<Wall_New>());
                    }
                }
                List<Vector3> list4 = new List<Vector3>();
                int num = 0;
                // num counts positions in this walk, including skipped entries, so the pillar
                // points picked from list2 stay paired with the walk order rather than with the
                // key.
                foreach (object obj in cubePoint)
                {
                    DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
                    List<Vector3> list5 = (List<Vector3>)dictionaryEntry.Value;
                    list4.Clear();
                    foreach (Vector3 item in list5)
                    {
                        list4.Add(item);
                    }
                    // Keys at or past the end of cubeList have no wall to update; they are only
                    // logged below, and num still advances.
                    if ((int)dictionaryEntry.Key < this.cubeList.Count)
                    {
                        List<Vector3> list6 = new List<Vector3>();
                        GameObject gameObject2 = (GameObject)this.cubeList[(int)dictionaryEntry.Key];
                        // currentObject is shared state that MakeDynamicCube3 and the other
                        // helpers called next act on, so it must be set before they run.
                        this.currentObject = gameObject2;
                        // Corner points are passed in the order 1, 2, 0, 3, the same order used by
                        // every caller of makeText4 and setCubeWidth in this class.
                        this.makeText4(list5[1], list5[2], list5[0], list5[3]);
                        this.setCubeWidth(this.currentObject.name, list5[1], list5[2], list5[0], list5[3]);
                        this.MakeDynamicCube3(list5);
                        // The wall records its two pillar points, and list6 keeps a copy of them
                        // to compare against the snapshots.
                        if (this.currentObject.GetComponent<Wall_New>() != null)
                        {
                            this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Clear();
                            this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(list2[num * 2]);
                            this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(list2[num * 2 + 1]);
                            list6.Add(list2[num * 2]);
                            list6.Add(list2[num * 2 + 1]);
                        }
                        if (ifLoadWall)
                        {
                            for (int l = 0; l < list.Count; l++)
                            {
                                SaveXML.SaveWallNewLocal saveWallNewLocal = list[l];
                                bool flag = false;
                                Wall_New component = this.currentObject.GetComponent<Wall_New>();
                                // A snapshot matches only when both pillar lists have the same
                                // length and every point equals the one at the same index, so
                                // order counts: D,C never matches C,D. Two empty lists leave flag
                                // false and never match. Unity's Vector3 != treats points within
                                // about 0.00001 of each other as equal.
                                if (saveWallNewLocal.wallPillarPointList.Count == list6.Count)
                                {
                                    for (int m = 0; m < saveWallNewLocal.wallPillarPointList.Count; m++)
                                    {
                                        flag = true;
                                        if (saveWallNewLocal.wallPillarPointList[m] != list6[m])
                                        {
                                            flag = false;
                                            break;
                                        }
                                    }
                                }
                                int num2 = l;
                                if (flag)
                                {
                                    component.thickness = this.savedList[num2].thickness;
                                    component.wallMeasureVal = this.savedList[num2].wallMeasureVal;
                                    component.isHidden = this.savedList[num2].isHidden;
                                    component.WallName = this.savedList[num2].wall_name;
                                    // Hidden walls stay in the scene; only their renderer is
                                    // switched off.
                                    component.GetComponent<MeshRenderer>().enabled = !component.isHidden;
                                    // The products list is emptied before re-adding so that
                                    // products from an earlier assignment are not kept alongside
                                    // the saved ones.
                                    component.allCreatedProductsOnThisWall.Clear();
                                    component.ifTopTextureDefault = this.savedList[num2].isDefaultTopTexture;
                                    component.textureItem0s = this.savedList[num2].wallTexture0S;
                                    component.textureItem1s = this.savedList[num2].wallTexture1S;
                                    component.textureItem2s = this.savedList[num2].wallTexture2S;
                                    component.textureItem3s = this.savedList[num2].wallTexture3S;
                                    component.textureItem4s = this.savedList[num2].wallTexture4S;
                                    component.textureItem5s = this.savedList[num2].wallTexture5S;
                                    if (this.savedList[num2].allProductsOnWall != null)
                                    {
                                        for (int n = 0; n < this.savedList[num2].allProductsOnWall.Count; n++)
                                        {
                                            // Each saved product object is linked both ways: the
                                            // wall lists its dragSceneItems, and the product's
                                            // WallSnapping points at this wall.
                                            component.allCreatedProductsOnThisWall.Add(this.savedList[num2].allProductsOnWall[n].GetComponent<dragSceneItems>());
                                            this.savedList[num2].allProductsOnWall[n].GetComponent<WallSnapping>().onTheWall = component;
                                        }
                                    }
                                    // Texture, material and colour lists are replaced only when
                                    // the snapshot has more than one entry; with zero or one, the
                                    // wall keeps the lists it already has.
                                    if (this.savedList[num2].saveAllWallTextures.Count > 1)
                                    {
                                        component.allWallTextures.Clear();
                                        foreach (Texture item2 in this.savedList[num2].saveAllWallTextures)
                                        {
                                            component.allWallTextures.Add(item2);
                                        }
                                    }
                                    if (this.savedList[num2].saveAllWallMaterials.Count > 1)
                                    {
                                        component.allWallMaterials.Clear();
                                        foreach (Material item3 in this.savedList[num2].saveAllWallMaterials)
                                        {
                                            component.allWallMaterials.Add(item3);
                                        }
                                    }
                                    if (this.savedList[num2].saveAllWallMaterialsColors.Count > 1)
                                    {
                                        component.allWallMaterialColor.Clear();
                                        foreach (Color item4 in this.savedList[num2].saveAllWallMaterialsColors)
                                        {
                                            component.allWallMaterialColor.Add(item4);
                                        }
                                    }
                                    // Cart entries are always replaced by the snapshot's, even
                                    // when the snapshot has none.
                                    component.cartProductsList.Clear();
                                    foreach (KeyValuePair<Product, List<GameObject>> keyValuePair in this.savedList[num2].wallCartProducts)
                                    {
                                        component.cartProductsList.Add(keyValuePair.Key, keyValuePair.Value);
                                    }
                                    // The first matching snapshot wins, and later ones are not
                                    // examined.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("(int)de.Key =" + (int)dictionaryEntry.Key);
                        Debug.Log("cubeList.Count =" + this.cubeList.Count);
                    }
                    num++;
                }
            }
        }
        catch (Exception ex)
        {
            // Everything left after the exception point is skipped, and the method returns
            // normally.
            Debug.Log(ex);
        }
    }

    /// <summary>
    /// Moves the outline while keeping the existing wall objects. It re-meshes each wall with
    /// MakeDynamicCube3, refreshes its text, midpoint, width and pillar points, and copies no saved
    /// state back.
    /// </summary>
    private void moveHousePoint(List<Vector3> linePointContainer)
    {
        List<Wall_New> list = new List<Wall_New>();
        for (int i = 0; i < this.cubeList.Count; i++)
        {
            GameObject gameObject = (GameObject)this.cubeList[i];
            // isParsed is reset on every wall before the rebuild.
            gameObject.GetComponent<Wall_New>().isParsed = false;
            list.Add(gameObject.GetComponent<Wall_New>());
        }
        List<Vector3> list2 = new List<Vector3>();
        for (int j = linePointContainer.Count - 1; j > -1; j--)
        {
            list2.Add(linePointContainer[j]);
        }
        // lineList must reflect the new points before setCubePoint2 reads it.
        this.updateLineList(linePointContainer);
        // The global wall-snap height is kept here and written back after the loop, so the value
        // in place before the move is what remains afterwards.
        float globalAboveFloorWallSnap = this.productInfoPanelScript.globalAboveFloorWallSnap;
        Hashtable cubePoint = this.setCubePoint2(linePointContainer, this.lineList);
        this.delAllText();
        int num = 0;
        foreach (object obj in cubePoint)
        {
            DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
            List<Vector3> list3 = (List<Vector3>)dictionaryEntry.Value;
            // Unlike drawDesignHouse, the key is used without a range check, so every key must be
            // a valid cubeList index.
            this.currentObject = (GameObject)this.cubeList[(int)dictionaryEntry.Key];
            this.makeText4(list3[1], list3[2], list3[0], list3[3]);
            // findWallMidPoint is given the same four corners, in the same order, as the text and
            // width calls.
            this.findWallMidPoint(list3[1], list3[2], list3[0], list3[3], this.currentObject.GetComponent<Wall_New>());
            this.setCubeWidth(this.currentObject.name, list3[1], list3[2], list3[0], list3[3]);
            this.MakeDynamicCube3(list3);
            List<Vector3> list4 = new List<Vector3>();
            int i2 = num;
            if (this.currentObject.GetComponent<Wall_New>() != null)
            {
                this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Clear();
                this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(list2[i2 * 2]);
                this.currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(list2[i2 * 2 + 1]);
                list4.Add(list2[i2 * 2]);
                list4.Add(list2[i2 * 2 + 1]);
            }
            num++;
        }
        this.productInfoPanelScript.globalAboveFloorWallSnap = globalAboveFloorWallSnap;
    }

    /// <summary>
    /// Replaces every wall with a newly made one and restores its settings from a snapshot taken
    /// just before. The calls run in order: store walls, delete cubes, update lines, compute
    /// corners, delete text, then rebuild. Afterwards cubeList is reversed and renamed.
    /// </summary>
    public void moveHousePoint2(List<Vector3> linePointContainer)
    {
        MonoBehaviour.print("move house point 2");
        int num = 0;
        List<Vector3> list = new List<Vector3>();
        List<Vector3> list2 = new List<Vector3>();
        // Same reversed copy as in drawDesignHouse: wall n takes pillar points 2n and 2n+1 of this
        // list.
        for (int i = linePointContainer.Count - 1; i > -1; i--)
        {
            list2.Add(linePointContainer[i]);
        }
        List<Wall_New> list3 = new List<Wall_New>();
        for (int j = 0; j < this.cubeList.Count; j++)
        {
            GameObject gameObject = (GameObject)this.cubeList[j];
            list3.Add(gameObject.GetComponent<Wall_New>());
        }
        // The snapshot must be taken before delAllCube destroys the walls it reads from.
        this.savedList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(list3);
        this.delAllCube();
        // lineList must reflect the new points before setCubePoint2 reads it.
        this.updateLineList(linePointContainer);
        Hashtable cubePoint = this.setCubePoint2(linePointContainer, this.lineList);
        this.delAllText();
        foreach (object obj in cubePoint)
        {
            DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
            list.Clear();
            List<Vector3> list4 = (List<Vector3>)dictionaryEntry.Value;
            this.makeText4(list4[1], list4[2], list4[0], list4[3]);
            // MakeDynamicCube4 creates a new wall for these corners; the wall is then read from
            // cubeList by the running count num rather than by the Hashtable key.
            this.MakeDynamicCube4(list4);
            int num2 = num;
            bool flag = false;
            GameObject gameObject2 = (GameObject)this.cubeList[num];
            Wall_New component = gameObject2.GetComponent<Wall_New>();
            List<Vector3> list5 = new List<Vector3>();
            for (int k = 0; k < list.Count; k++)
            {
                component.wallPointList.Add(list[k]);
            }
            // The new wall records its two pillar points, and list5 keeps a copy of them to
            // compare against the snapshots.
            if (gameObject2.GetComponent<Wall_New>() != null)
            {
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Clear();
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Add(list2[num2 * 2]);
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Add(list2[num2 * 2 + 1]);
                list5.Add(list2[num2 * 2]);
                list5.Add(list2[num2 * 2 + 1]);
            }
            // Every snapshot is tested, with its pillar points printed to the log, until one
            // matches by count and point-by-point equality; empty pillar lists never match.
            for (int l = 0; l < this.savedList.Count; l++)
            {
                int num3 = l;
                SaveXML.SaveWallNewLocal saveWallNewLocal = this.savedList[l];
                MonoBehaviour.print(string.Concat(new object[]
                {
                    "savedW.wallPointList.Count ",
                    saveWallNewLocal.wallPillarPointList.Count,
                    "pointPillarList.Count   ",
                    list5.Count
                }));
                foreach (Vector3 vector in saveWallNewLocal.wallPillarPointList)
                {
                    MonoBehaviour.print("saved pillar point  " + vector);
                }
                foreach (Vector3 vector2 in list5)
                {
                    MonoBehaviour.print("Point  pillar point  " + vector2);
                }
                flag = false;
                if (saveWallNewLocal.wallPillarPointList.Count == list5.Count)
                {
                    MonoBehaviour.print("Count matchedd ");
                    for (int m = 0; m < saveWallNewLocal.wallPillarPointList.Count; m++)
                    {
                        flag = true;
                        if (saveWallNewLocal.wallPillarPointList[m] != list5[m])
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    MonoBehaviour.print("point 2 " + flag);
                    component.thickness = this.savedList[num3].thickness;
                    component.isHidden = this.savedList[num3].isHidden;
                    component.wallMeasureVal = this.savedList[num3].wallMeasureVal;
                    component.WallName = this.savedList[num3].wall_name;
                    component.GetComponent<MeshRenderer>().enabled = !component.isHidden;
                    component.ifTopTextureDefault = this.savedList[num3].isDefaultTopTexture;
                    component.textureItem0s = this.savedList[num3].wallTexture0S;
                    component.textureItem1s = this.savedList[num3].wallTexture1S;
                    component.textureItem2s = this.savedList[num3].wallTexture2S;
                    component.textureItem3s = this.savedList[num3].wallTexture3S;
                    component.textureItem4s = this.savedList[num3].wallTexture4S;
                    component.textureItem5s = this.savedList[num3].wallTexture5S;
                    // Texture, material and colour lists are replaced only when the snapshot has
                    // more than one entry.
                    if (this.savedList[num3].saveAllWallTextures.Count > 1)
                    {
                        component.allWallTextures.Clear();
                        foreach (Texture item in this.savedList[num3].saveAllWallTextures)
                        {
                            component.allWallTextures.Add(item);
                        }
                    }
                    if (this.savedList[num3].saveAllWallMaterials.Count > 1)
                    {
                        component.allWallMaterials.Clear();
                        foreach (Material item2 in this.savedList[num3].saveAllWallMaterials)
                        {
                            component.allWallMaterials.Add(item2);
                        }
                    }
                    if (this.savedList[num3].saveAllWallMaterialsColors.Count > 1)
                    {
                        component.allWallMaterialColor.Clear();
                        foreach (Color item3 in this.savedList[num3].saveAllWallMaterialsColors)
                        {
                            component.allWallMaterialColor.Add(item3);
                        }
                    }
                    // Here the cart entries are replaced only when the snapshot lists products on
                    // the wall; otherwise the wall's cart list is left as it is.
                    if (this.savedList[num3].allProductsOnWall != null)
                    {
                        for (int n = 0; n < this.savedList[num3].allProductsOnWall.Count; n++)
                        {
                            component.allCreatedProductsOnThisWall.Add(this.savedList[num3].allProductsOnWall[n].GetComponent<dragSceneItems>());
                            this.savedList[num3].allProductsOnWall[n].GetComponent<WallSnapping>().onTheWall = component;
                        }
                        component.cartProductsList.Clear();
                        foreach (KeyValuePair<Product, List<GameObject>> keyValuePair in this.savedList[num3].wallCartProducts)
                        {
                            component.cartProductsList.Add(keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                    // The wall's own point list is replaced by the snapshot's whenever the
                    // snapshot has one.
                    if (this.savedList[num3].wallPointList != null)
                    {
                        component.wallPointList.Clear();
                        for (int num4 = 0; num4 < this.savedList[num3].wallPointList.Count; num4++)
                        {
                            component.wallPointList.Add(this.savedList[num3].wallPointList[num4]);
                        }
                    }
                    // The first matching snapshot wins, and later ones are not examined.
                    break;
                }
            }
            num++;
            // The width is set on the name "cube" plus the last index, which is the wall added in
            // this pass; the names are corrected after the loop.
            this.setCubeWidth("cube" + (this.cubeList.Count - 1), list4[1], list4[2], list4[0], list4[3]);
        }
        // The walls were made in the Hashtable's order (last line first), so the list is turned
        // round and renamed: "cube" + n is line n again, as the drawing tools read it.
        this.cubeList.Reverse();
        for (int i = 0; i < this.cubeList.Count; i++)
        {
            ((GameObject)this.cubeList[i]).name = "cube" + i;
        }
    }

    /// <summary>
    /// Rebuilds the house after a line was removed. An empty outline clears everything through
    /// delAllData. Otherwise it snapshots the walls, deletes walls, spheres and text, rebuilds
    /// lines and the dian list, and recreates one wall per corner entry. It then calls
    /// drawDesignHouse so that each wall takes back its own state by pillar points.
    /// </summary>
    private void delHouseLine(List<Vector3> linePointContainer)
    {
        MonoBehaviour.print("del house line");
        // With no points left there is nothing to rebuild, so all data is cleared and the method
        // returns.
        if (linePointContainer.Count == 0)
        {
            this.delAllData();
            return;
        }
        List<Wall_New> list = new List<Wall_New>();
        for (int i = 0; i < this.cubeList.Count; i++)
        {
            GameObject gameObject = (GameObject)this.cubeList[i];
            list.Add(gameObject.GetComponent<Wall_New>());
        }
        // The snapshot must be taken before delAllCube destroys the walls it reads from.
        this.savedList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(list);
        this.delAllCube();
        this.updateLineList(linePointContainer);
        this.delAllSphere();
        // The point markers are rebuilt from the outline that remains.
        this.makeNewDianList(linePointContainer);
        this.delAllText();
        Hashtable cubePoint = this.setCubePoint2(linePointContainer, this.lineList);
        foreach (object obj in cubePoint)
        {
            DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
            List<Vector3> list2 = (List<Vector3>)dictionaryEntry.Value;
            this.makeText4(list2[1], list2[2], list2[0], list2[3]);
            this.MakeDynamicCube4(list2);
            // After each new wall is made, every wall made so far is given the snapshot at its own
            // list position. The earlier walls are written again on every pass, and savedList must
            // have at least as many entries as cubeList.
            for (int j = 0; j < this.cubeList.Count; j++)
            {
                GameObject gameObject2 = (GameObject)this.cubeList[j];
                Wall_New component = gameObject2.GetComponent<Wall_New>();
                // With savedList holding walls W0, W1, W2 and two walls made, the walls at
                // positions 0 and 1 take W0 and W1, whatever lines they stand on; drawDesignHouse
                // corrects this afterwards.
                component.thickness = this.savedList[j].thickness;
                component.isHidden = this.savedList[j].isHidden;
                component.wallMeasureVal = this.savedList[j].wallMeasureVal;
                component.WallName = this.savedList[j].wall_name;
                component.GetComponent<MeshRenderer>().enabled = !component.isHidden;
                component.allCreatedProductsOnThisWall.Clear();
                component.ifTopTextureDefault = this.savedList[j].isDefaultTopTexture;
                component.textureItem0s = this.savedList[j].wallTexture0S;
                component.textureItem1s = this.savedList[j].wallTexture1S;
                component.textureItem2s = this.savedList[j].wallTexture2S;
                component.textureItem3s = this.savedList[j].wallTexture3S;
                component.textureItem4s = this.savedList[j].wallTexture4S;
                component.textureItem5s = this.savedList[j].wallTexture5S;
                if (this.savedList[j].allProductsOnWall != null)
                {
                    for (int k = 0; k < this.savedList[j].allProductsOnWall.Count; k++)
                    {
                        component.allCreatedProductsOnThisWall.Add(this.savedList[j].allProductsOnWall[k].GetComponent<dragSceneItems>());
                        this.savedList[j].allProductsOnWall[k].GetComponent<WallSnapping>().onTheWall = component;
                    }
                }
                // Cart entries are always replaced by the snapshot's, even when the snapshot has
                // none.
                component.cartProductsList.Clear();
                foreach (KeyValuePair<Product, List<GameObject>> keyValuePair in this.savedList[j].wallCartProducts)
                {
                    component.cartProductsList.Add(keyValuePair.Key, keyValuePair.Value);
                }
                // Texture, material and colour lists are replaced only when the snapshot has more
                // than one entry.
                if (this.savedList[j].saveAllWallTextures.Count > 1)
                {
                    component.allWallTextures.Clear();
                    foreach (Texture item in this.savedList[j].saveAllWallTextures)
                    {
                        component.allWallTextures.Add(item);
                    }
                }
                if (this.savedList[j].saveAllWallMaterials.Count > 1)
                {
                    component.allWallMaterials.Clear();
                    foreach (Material item2 in this.savedList[j].saveAllWallMaterials)
                    {
                        component.allWallMaterials.Add(item2);
                    }
                }
                if (this.savedList[j].saveAllWallMaterialsColors.Count > 1)
                {
                    component.allWallMaterialColor.Clear();
                    foreach (Color item3 in this.savedList[j].saveAllWallMaterialsColors)
                    {
                        component.allWallMaterialColor.Add(item3);
                    }
                }
                // The wall's own point list is replaced by the snapshot's whenever the snapshot
                // has one.
                if (this.savedList[j].wallPointList != null)
                {
                    component.wallPointList.Clear();
                    MonoBehaviour.print("##modd point list ");
                    for (int l = 0; l < this.savedList[j].wallPointList.Count; l++)
                    {
                        component.wallPointList.Add(this.savedList[j].wallPointList[l]);
                    }
                }
            }
            // The width is set on the name "cube" plus the last index, which is the wall added in
            // this pass.
            this.setCubeWidth("cube" + (this.cubeList.Count - 1), list2[1], list2[2], list2[0], list2[3]);
        }
        // The walls were made in the Hashtable's order (last line first) and took saved state by
        // list position: each is re-meshed from its own line and takes back its state by pillar points.
        this.drawDesignHouse(linePointContainer, true);
    }

    /// <summary>
    /// Coroutine that rebuilds the full 3D house: floors and roofs from the point sequence, then
    /// every wall with its saved state, then placed items, wall lines and room labels. The wait
    /// window is shown for the whole run and cleared near the end.
    /// </summary>
    private IEnumerator draw3DHouse(List<Vector3> linePointContainer)
    {
        MonoBehaviour.print("draw 3d house ");
        this.showWaitUpdateWindow = true;
        List<Vector3> tempLinePointContainer = new List<Vector3>();
        // Reversed copy of the outline: the wall at walk position n gets pillar points 2n and 2n+1
        // of this list.
        for (int i = linePointContainer.Count - 1; i > -1; i--)
        {
            tempLinePointContainer.Add(linePointContainer[i]);
        }
        List<Wall_New> wallList = new List<Wall_New>();
        for (int j = 0; j < this.cubeList.Count; j++)
        {
            GameObject gameObject = (GameObject)this.cubeList[j];
            wallList.Add(gameObject.GetComponent<Wall_New>());
        }
        // The snapshot must be taken before delAllCube destroys the walls it reads from.
        this.savedList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(wallList);
        this.delAllCube();
        // Spheres are removed except those in the dian list.
        this.delAllSphereButDianList();
        this.delAllCenterPlaneList();
        ArrayList newList = new ArrayList();
        // Waiting on getAllHuiLu here ensures newList is filled before getPointSequence reads it.
        yield return base.StartCoroutine(this.getAllHuiLu(linePointContainer, newList));
        ArrayList pointList = this.getPointSequence(newList, this.lineList);
        // Yielding a non-null object makes Unity resume this coroutine on the next frame.
        yield return pointList;
        // Floors are finished before roofs are drawn from the same point sequence.
        yield return base.StartCoroutine(this.DrawAllFloor(pointList));
        this.DrawAllRoof(pointList);
        Hashtable newCubePoint = this.setCubePoint2(linePointContainer, this.lineList);
        int count = 0;
        List<Vector3> tempPointList = new List<Vector3>();
        // all2DmodeWalls is rebuilt from scratch, with one entry per corner entry walked below.
        this.all2DmodeWalls.Clear();
        foreach (object obj in newCubePoint)
        {
            DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
            List<Vector3> list = (List<Vector3>)dictionaryEntry.Value;
            tempPointList.Clear();
            foreach (Vector3 item in list)
            {
                tempPointList.Add(item);
            }
            // setCubeWidth runs before MakeDynamicCube2 and addresses the wall by the name "cube"
            // plus the running count. The wall is then read from cubeList at that same count.
            if (list.Count > 0)
            {
                this.setCubeWidth("cube" + count, list[1], list[2], list[0], list[3]);
                this.MakeDynamicCube2(list);
            }
            bool flag = false;
            GameObject gameObject2 = (GameObject)this.cubeList[count];
            Wall_New component = gameObject2.GetComponent<Wall_New>();
            // The wall's point list always takes the corner points of its own entry, before any
            // saved state is applied.
            component.wallPointList.Clear();
            for (int k = 0; k < tempPointList.Count; k++)
            {
                component.wallPointList.Add(tempPointList[k]);
            }
            this.all2DmodeWalls.Add(component);
            int num = count;
            List<Vector3> list2 = new List<Vector3>();
            if (gameObject2.GetComponent<Wall_New>() != null)
            {
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Clear();
                // Pillar points 2n and 2n+1 of the reversed outline are recorded on the wall and
                // copied into list2 for matching.
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Add(tempLinePointContainer[num * 2]);
                gameObject2.GetComponent<Wall_New>().wallPillarPointList.Add(tempLinePointContainer[num * 2 + 1]);
                list2.Add(tempLinePointContainer[num * 2]);
                list2.Add(tempLinePointContainer[num * 2 + 1]);
            }
            // The first snapshot whose pillar points equal list2 in count and order supplies the
            // wall's state; empty pillar lists never match.
            for (int l = 0; l < this.savedList.Count; l++)
            {
                int num2 = l;
                SaveXML.SaveWallNewLocal saveWallNewLocal = this.savedList[l];
                flag = false;
                if (saveWallNewLocal.wallPillarPointList.Count == list2.Count)
                {
                    for (int m = 0; m < saveWallNewLocal.wallPillarPointList.Count; m++)
                    {
                        flag = true;
                        if (saveWallNewLocal.wallPillarPointList[m] != list2[m])
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    component.thickness = this.savedList[num2].thickness;
                    component.isHidden = this.savedList[num2].isHidden;
                    component.wallMeasureVal = this.savedList[num2].wallMeasureVal;
                    component.WallName = this.savedList[num2].wall_name;
                    component.GetComponent<MeshRenderer>().enabled = !component.isHidden;
                    component.allCreatedProductsOnThisWall.Clear();
                    component.ifTopTextureDefault = this.savedList[num2].isDefaultTopTexture;
                    component.textureItem0s = this.savedList[num2].wallTexture0S;
                    component.textureItem1s = this.savedList[num2].wallTexture1S;
                    component.textureItem2s = this.savedList[num2].wallTexture2S;
                    component.textureItem3s = this.savedList[num2].wallTexture3S;
                    component.textureItem4s = this.savedList[num2].wallTexture4S;
                    component.textureItem5s = this.savedList[num2].wallTexture5S;
                    // Unlike the other loaders, textures are copied here even when the snapshot
                    // holds zero or one of them.
                    component.allWallTextures.Clear();
                    foreach (Texture item2 in this.savedList[num2].saveAllWallTextures)
                    {
                        component.allWallTextures.Add(item2);
                    }
                    // The camera mode decides which material colours are reset to white.
                    if (DrawLine76.currentCameraMode == "2D")
                    {
                        // In 2D only the first material is whitened, and only when the wall's top
                        // texture is not the default one.
                        for (int n = 0; n < gameObject2.GetComponent<MeshRenderer>().sharedMaterials.Length; n++)
                        {
                            Material material = gameObject2.GetComponent<MeshRenderer>().sharedMaterials[n];
                            if (n == 0 && !component.ifTopTextureDefault)
                            {
                                material.color = Color.white;
                            }
                        }
                    }
                    else if (DrawLine76.currentCameraMode == "3D")
                    {
                        // In 3D every material on the wall is whitened. These are shared
                        // materials, so the change reaches every renderer that uses them.
                        foreach (Material material2 in gameObject2.GetComponent<MeshRenderer>().sharedMaterials)
                        {
                            material2.color = Color.white;
                        }
                    }
                    // Products and cart entries are restored only when the snapshot lists products
                    // on the wall.
                    if (this.savedList[num2].allProductsOnWall != null)
                    {
                        for (int num3 = 0; num3 < this.savedList[num2].allProductsOnWall.Count; num3++)
                        {
                            component.allCreatedProductsOnThisWall.Add(this.savedList[num2].allProductsOnWall[num3].GetComponent<dragSceneItems>());
                            this.savedList[num2].allProductsOnWall[num3].GetComponent<WallSnapping>().onTheWall = component;
                        }
                        component.cartProductsList.Clear();
                        foreach (KeyValuePair<Product, List<GameObject>> keyValuePair in this.savedList[num2].wallCartProducts)
                        {
                            component.cartProductsList.Add(keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                    // Texture, material and colour lists are replaced only when the snapshot has
                    // more than one entry.
                    if (this.savedList[num2].saveAllWallTextures.Count > 1)
                    {
                        component.allWallTextures.Clear();
                        foreach (Texture item3 in this.savedList[num2].saveAllWallTextures)
                        {
                            component.allWallTextures.Add(item3);
                        }
                    }
                    if (this.savedList[num2].saveAllWallMaterials.Count > 1)
                    {
                        component.allWallMaterials.Clear();
                        foreach (Material item4 in this.savedList[num2].saveAllWallMaterials)
                        {
                            component.allWallMaterials.Add(item4);
                        }
                    }
                    if (this.savedList[num2].saveAllWallMaterialsColors.Count > 1)
                    {
                        component.allWallMaterialColor.Clear();
                        foreach (Color item5 in this.savedList[num2].saveAllWallMaterialsColors)
                        {
                            component.allWallMaterialColor.Add(item5);
                        }
                    }
                    // Materials are applied to the wall once its lists are restored.
                    this.SetWallMats(gameObject2, gameObject2.GetComponent<AutoTiling.DynamicTextureTiling>());
                    // Each ceiling whose room has a ceiling material gets its texture set again.
                    // This runs once for every wall that matches a snapshot.
                    foreach (Ceiling_New ceiling_New in this.ceilNewList)
                    {
                        if (ceiling_New.myRoom != null && ceiling_New.myRoom.ceilMaterial != null)
                        {
                            ceiling_New.SetCeilingTexture(ceiling_New.myRoom.ceilMaterial, ceiling_New.myRoom.MyCeilTextureProduct);
                        }
                    }
                    break;
                }
            }
            count++;
        }
        // The mask coroutine is started only on a switch into 3D from another mode; a repeated 3D
        // rebuild skips it.
        if (DrawLine76.currentCameraMode == "3D" && this.lastCameraMode != "3D")
        {
            base.StartCoroutine(this.CreateMaskLate());
        }
        // Each placed item with WallSnapping gets a simulated press, drag to its current position
        // and release, so that it snaps again onto the rebuilt walls.
        for (int l2 = 0; l2 < this.createdragItemsScript.createdObjList.Count; l2++)
        {
            GameObject gameObject4 = this.createdragItemsScript.createdObjList[l2];
            WallSnapping component2 = gameObject4.GetComponent<WallSnapping>();
            if (component2 != null)
            {
                component2.OnMouseDownFunction();
                component2.OnMouseDragFunction(gameObject4.transform.position, false);
                component2.OnMouseUpFunction();
            }
        }
        // The model is shown again only after walls and items are in place.
        this.hideShowModel(true);
        try
        {
            // A failure while drawing the wall lines is logged and passed to dealException, and
            // the coroutine still goes on to close the wait window.
            ToolsDraw.makeQiangXian2(pointList, newCubePoint, this.qiangXianList, this.geDuanLineList);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            this.dealException();
        }
        // The wait window is turned off only here, after the walls, items and wall lines are done.
        this.showWaitUpdateWindow = false;
        // Each room label's renderer and first child follow SettingsMenu.roomsLabelOn, and rooms
        // without a label are skipped.
        if (this.roomNewList.Count > 0)
        {
            foreach (Room_New room_New in this.roomNewList)
            {
                if (room_New.labelTextMesh != null)
                {
                    room_New.labelTextMesh.GetComponent<Renderer>().enabled = SettingsMenu.roomsLabelOn;
                    room_New.labelTextMesh.transform.GetChild(0).transform.gameObject.SetActive(SettingsMenu.roomsLabelOn);
                }
            }
        }
        yield break;
    }
}
