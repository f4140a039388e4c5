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

        // Includes this object's own renderer and skips inactive children.
        MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
        Material[] materials = new Material[meshRenderers.Length];
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            materials[i] = meshRenderers[i].sharedMaterial;
        }

        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }

        filter.mesh = new Mesh();
        // With mergeSubMeshes false, each CombineInstance keeps its own submesh, so material i
        // goes to entry i.
        filter.mesh.CombineMeshes(combine, false);
        // The loop above also deactivates this object, because GetComponentsInChildren returns its
        // own MeshFilter; this line turns it back on.
        transform.gameObject.SetActive(true);

        renderer.sharedMaterials = materials;
    }
}
