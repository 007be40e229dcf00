/*
 * Tints a character according to the surface behind it. OnStart collects the child renderers and
 * the target layer, and until then Update does nothing. Update casts a ray from the camera through
 * an offset point on the character onto the far box, maps the hit onto the heightmap texture and
 * writes that pixel into every material's _MainColor. A miss, or disabling the component, resets
 * the tint to white.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShodowColorControl : MonoBehaviour {
    [SerializeField]
    private Color color = Color.clear;

    public Texture2D heightmap;
    public Camera mainCamera;
    public Transform far;

    private BoxCollider colider_;
    private LayerMask layer;
    private Ray ray;
    private RaycastHit hit;
    private bool is_start_ = false;
    private List<Renderer> bodyRendere = new List< Renderer>();
    public Vector3 offset_pos = new Vector3( -10f,0f,0f);

    public void OnStart()
    {
        foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>() )
        {
            bodyRendere.Add(r);
        }
        // A layer mask that holds only the far object's layer, so the raycast ignores everything
        // else.
        layer = 1 << far.gameObject.layer;
        colider_ = far.GetComponent<BoxCollider>();
        is_start_ = true;
    }

    private void OnDisable() {
        SetColor(Color.white);
    }

    void Update () {
        if (!is_start_) {
            return;
        }
        ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(transform.position + offset_pos));

        if (Physics.Raycast(ray, out hit, Mathf.Infinity,layer)) {

            Vector3 pos = ray.GetPoint(hit.distance);
            pos = far.InverseTransformPoint(pos);

            // Shifts box-local coordinates from a centred range to the range 0 to size. On a box
            // 10 wide, local x = 2.5 becomes 7.5, which maps to pixel column 0.75 times the
            // texture width.
            pos.x += colider_.size.x / 2;
            pos.y += colider_.size.y / 2;
            color = heightmap.GetPixel(
                Mathf.FloorToInt(pos.x / colider_.size.x * heightmap.width), 
                Mathf.FloorToInt(pos.y / colider_.size.y * heightmap.height));
            SetColor(color);
        }
        else {
            SetColor(Color.white);
        }
    }

    private void SetColor(Color color) {
        foreach ( Renderer r in bodyRendere)
        {
            if (r == null)
                continue;
            foreach (Material m in r.materials)
            {
                m.SetColor("_MainColor", color);
            }
        }
    }
}
