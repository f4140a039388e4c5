/*
 * Merges the meshes under this object into one mesh on Start. It gathers materials and meshes,
 * hides each source object, builds a combined mesh with one submesh per source, and gives the
 * renderer the material list.
 */
using UnityEngine;

public class CUtilAutoCombineMesh : MonoBehaviour
{
    public CUtilAutoCombineMesh() 
    {
    }

    void Start()
    {
        MeshFilter filter = transform.GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }
        MeshRenderer renderer = transform.GetComponent<MeshRenderer>();
        if (renderer == null)
        {
            renderer = gameObject.AddComponent<MeshRenderer>();
        }

        // Includes this object's own renderer and skips inactive children; a renderer whose object
        // has no mesh (this object's, when it was added above) gets no entry, as its mesh gets none.
        MeshRenderer[] meshRenderers = System.Array.FindAll(GetComponentsInChildren<MeshRenderer>(), r => r.GetComponent<MeshFilter>() != null && r.GetComponent<MeshFilter>().sharedMesh != null);
        Material[] materials = new Material[meshRenderers.Length];
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            materials[i] = meshRenderers[i].sharedMaterial;
        }

        MeshFilter[] meshFilters = System.Array.FindAll(GetComponentsInChildren<MeshFilter>(), f => f.sharedMesh != null);
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // In this object's space, as the renderer draws the combined mesh with its transform.
            combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }

        filter.mesh = new Mesh();
        // With mergeSubMeshes false, each CombineInstance keeps its own submesh, so material i
        // goes to entry i.
        filter.mesh.CombineMeshes(combine, false);
        // The loop above also deactivates this object when it has a mesh of its own, because
        // GetComponentsInChildren returns its own MeshFilter; this line turns it back on.
        transform.gameObject.SetActive(true);

        renderer.sharedMaterials = materials;
    }
}
