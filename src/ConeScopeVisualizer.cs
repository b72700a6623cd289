/*
 * Draws a flat triangle marking a cone-shaped skill area. Setup computes the apex and two far
 * corners. Show adds a mesh filter and a renderer with light probes and shadows off, then calls
 * Render, which writes the three vertices. Setup must run before Show, since Show renders
 * immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ConeScopeVisualizer : ScopeVisualizer 
{
    Mesh mesh;
    Vector3 center, p1, p2;
    private float verticalOffset = 0.1f;

    public void Setup(float angle, float distance)
    {
        center = Vector3.zero;
        // Forward is rotated by half the angle each way about y: an angle of 90 and a distance of
        // 2 give corners near (-1.41, 0, 1.41) and (1.41, 0, 1.41).
        p1 = Quaternion.Euler(Vector3.up * - angle / 2f)  * Vector3.forward * distance;
        p2 = Quaternion.Euler(Vector3.up * angle / 2f)  * Vector3.forward * distance;   
    }

    public override void Show()
    {
        CreateComponents();
        Render();
    }

    private void CreateComponents()
    {
        mesh = new Mesh();
        this.gameObject.AddComponent<MeshFilter>();
        this.GetComponent<MeshFilter>().mesh = mesh;
        this.gameObject.AddComponent<MeshRenderer>();
        GetComponent<MeshRenderer>().useLightProbes = false;
        GetComponent<MeshRenderer>().castShadows = false;
        GetComponent<MeshRenderer>().receiveShadows = false;
    }
    public void Render()
    {
        // Calling Render before Show finds no mesh, so it logs an error and draws nothing.
        if(this.mesh == null)
        {
            Debug.LogError("ERROR: NOT INITIALIZED MESH");
            return;
        }

        mesh.Clear();
        var triangles = new List<Vector3>();
        // Every vertex is placed at height verticalOffset, 0.1 by default, whatever y the corners
        // had.
        triangles.Add(new Vector3(center.x, verticalOffset, center.z));
        triangles.Add(new Vector3(p1.x, verticalOffset, p1.z));
        triangles.Add(new Vector3(p2.x, verticalOffset, p2.z));

        mesh.vertices = triangles.ToArray();
        mesh.triangles = new int[]{0, 1, 2};
    }
}
