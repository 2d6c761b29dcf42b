/*
 * Every frame, goes through each listed Spine SkeletonPartsRenderer and replaces its MeshRenderer
 * materials with matching mask materials. A mask matches when its name contains the material's
 * name with " (Instance)" removed. For example, "Body (Instance)" is reduced to "Body" and is
 * replaced by a mask named "Body_Mask".
 */
using Spine.Unity.Modules;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialSwapper : MonoBehaviour {

    [SerializeField]
    private List<Material> m_MaskMaterials;

    [SerializeField]
    private List<SkeletonPartsRenderer> m_MeshRenderer;

    private void Update()
    {
        foreach (var meshRenderer in m_MeshRenderer)
        {
            // The materials getter returns an array copy, so the edits only take effect when it is
            // assigned back after the loops.
            var materials = meshRenderer.MeshRenderer.materials;
            for (int i = 0; i < m_MaskMaterials.Count; i++)
            {
                for (int j = 0; j < meshRenderer.MeshRenderer.materials.Length; j++)
                {
                    if (m_MaskMaterials[i].name.Contains(materials[j].name.Replace(" (Instance)", string.Empty)))
                    {
                        materials[j] = m_MaskMaterials[i];
                    }
                }
            }
            meshRenderer.MeshRenderer.materials = materials;
        }
    }
}
