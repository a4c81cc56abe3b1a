/*
 * Makes walls between the 3D camera and the scene see-through while the camera is being moved. On
 * each frame with the right or middle button held and the transparency setting on, WallRayCast
 * first returns every wall to its normal material. It then casts a fan of rays and passes each
 * wall it hits to Wall.SetTransparentMaterial, so only walls hit in that frame stay transparent.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectWall_transparent : MonoBehaviour
    {
        public Material transMaterial;
        public Material defaultMaterial;
        public Material defaultCubeMaterial;

        void Update()
        {
            if (mousePointer._3dcam.enabled)
            {
                if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
                {
                    if (SettingsMenu.wallTransperencyState)
                        WallRayCast();
                }
            }
        }

        public void WallRayCast()
        {
            Reset_WallMaterials();
            // At a camera height of 12 or more no rays are cast, so the reset above leaves every
            // wall opaque.
            if (mousePointer._3dcam.transform.position.y < 12 && mousePointer._3dcam.enabled)
            {
                // i takes 1, 3, ..., 39, giving 20 rays, each turned i degrees about the vertical
                // axis from forward. The initializer's 360 - i angle gives that same direction.
                for (int i = 1; i < 40; i += 2)
                {
                    RaycastHit checkwallCollision;
                    Ray ray;
                    if (Physics.Raycast(ray = new Ray(transform.position, Quaternion.AngleAxis(-i, -transform.up) * transform.forward)
                    {
                        direction = Quaternion.AngleAxis(360 - i, -transform.up) * transform.forward
                    }, out checkwallCollision, Mathf.Infinity)
                        && checkwallCollision.collider.gameObject.GetComponent<DetectInnerOuterCollision>()!=null)
                    {
                        TransparentWallMaterials(checkwallCollision.collider.gameObject.GetComponent<DetectInnerOuterCollision>().MyParentWall);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the wall whose MainWall is info's transform. With no argument, as WallRayCast
        /// calls it, every wall is reset.
        /// </summary>
        public void Reset_WallMaterials(Collider info=null)
        {
            List<Wall> wallList = CreateWallPillar.GetAllWalls();
            foreach (Wall wall in wallList)
            {
                if (info != null && wall.MainWall == (info).transform)
                {
                    continue;
                }
                wall.ResetTransparentMaterial();
            }
        }

        void TransparentWallMaterials(Wall w)
        {
            
            w.SetTransparentMaterial(transMaterial);
        }

        void FindChildOfWall(Transform g)
        {
            // Applies transMaterial to g and to its direct children only, so deeper descendants
            // keep their material.
            g.gameObject.GetComponent<MeshRenderer>().material = transMaterial;
            foreach (Transform child in g)
            {
                child.gameObject.GetComponent<MeshRenderer>().material = transMaterial;
            }
        }
    }
