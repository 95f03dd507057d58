/*
 * Turns each particle's mesh to face the rendering camera. Awake clones the renderer's mesh so
 * edits stay off the shared asset, and caches its vertices. Before each camera draws, every cached
 * vertex is rotated into camera orientation.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
    Mesh mesh;
    Vector3[] vertices;
    Vector3[] rvertices;


    void Awake()
    {
        mesh = (Mesh)Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
        GetComponent<ParticleSystemRenderer>().mesh = mesh;
        vertices = new Vector3[mesh.vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
            vertices[i] = mesh.vertices[i];

        rvertices = new Vector3[vertices.Length];
    }

    void OnWillRenderObject()
    {
        if (mesh == null || Camera.current == null)
            return;

        Quaternion camQuaternion = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
        // Applying the inverse cancels the object's own rotation at render time, leaving only the
        // camera alignment.
        Quaternion transfQuaternion = Quaternion.Inverse(transform.rotation);
        for (int i = 0; i < rvertices.Length; i++)
        {
            rvertices[i] = camQuaternion * vertices[i];
            rvertices[i] = transfQuaternion * rvertices[i];
        }

        mesh.vertices = rvertices;
    }
}
