using UnityEngine;

using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	/// Use this script to combine child meshes into a single mesh at start.
	/// This is useful as a performance optimization.
	/// However, after using this script, the child meshes cannot be moved, rotated or scaled independently of each other.
	/// Assign the right shader to use for the combined result.
	public bool generateTriangleStrips = true;
	
	void Start ()
	{
		// GetComponentsInChildren also returns this object's own MeshFilter.
		Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
		
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		// Hashtable
		// - key : material
		// - value : array list of combine instances
		Hashtable materialToCombiners = new Hashtable();
		
		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
            Renderer curRenderer = filters[i].renderer;
			 
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
				
			instance.mesh = filter.sharedMesh;
            
            if(curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                // Maps the child mesh into this object's local space, so the combined mesh sits
                // under this transform.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;
                
                Material[] materials = curRenderer.sharedMaterials;
                for (int m=0;m<materials.Length;m++)
                {
                    // Extra materials reuse the last submesh. For example, 3 materials on 2
                    // submeshes give indices 0, 1, 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    // Groups instances by shared material, so renderers sharing a material end up
                    // in one mesh.
                    ArrayList combines = (ArrayList)materialToCombiners[materials[m]];
                    if (combines != null)
					{	
                        combines.Add(instance);
					}
					else
					{
                        combines = new ArrayList();
                        combines.Add(instance);
						materialToCombiners.Add(materials[m], combines);
					}
                }
                	
                // Hides the source renderer so only the combined mesh draws. Skipped renderers
                // stay as they were.
                curRenderer.enabled = false;
            }			
		}

		foreach (DictionaryEntry dictionaryEntry in materialToCombiners)
		{
			ArrayList combines = (ArrayList)dictionaryEntry.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])combines.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// A single material puts the result on this object, adding a filter and a renderer
			// only when absent.
			if (materialToCombiners.Count == 1)
			{
				// We have only one material in total, so put the resulting mesh just on same game object
				if (GetComponent(typeof(MeshFilter)) == null)
				{
					gameObject.AddComponent(typeof(MeshFilter));
				}
				if (!GetComponent("MeshRenderer"))
				{
					gameObject.AddComponent("MeshRenderer");
				}
				
				MeshFilter filterclone = (MeshFilter)GetComponent(typeof(MeshFilter));
				filterclone.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            
				renderer.material = (Material)dictionaryEntry.Key;
				renderer.enabled = true;
			}
			else
			{
				// We have multiple materials to take care of, build one mesh / gameobject for each material
                // and parent it to this object
				GameObject go=new GameObject("Combined mesh");
				// An identity local transform keeps vertices, already in this object's space,
				// where they were.
				go.transform.parent = transform;
				go.transform.localScale=Vector3.one;
				go.transform.localRotation=Quaternion.identity;
				go.transform.localPosition=Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)dictionaryEntry.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}

}
