using System.Collections;
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    public bool generateTriangleStrips = true;
	
	// Use this for initialization
	void Start () {
		// Includes this object's own MeshFilter, as well as those on inactive children only if the
		// call's default allows it.
		Component[] filters = GetComponentsInChildren( typeof( MeshFilter ) );
// Combined vertices end up in this object's local space, so each child maps from world space into
// it.
Matrix4x4 myTransform = transform.worldToLocalMatrix;
Hashtable materialToMesh = new Hashtable();
 
for (int i=0;i<filters.Length;i++) {
MeshFilter filter    = (MeshFilter)filters[i];
Renderer   curRenderer = filters[i].renderer;
MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
instance.mesh = filter.sharedMesh;
// Disabled renderers and filters without a mesh are left untouched and are not merged.
if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
instance.transform = myTransform * filter.transform.localToWorldMatrix;
 
Material[] materials = curRenderer.sharedMaterials;
for (int m=0;m<materials.Length;m++) {
// When there are more materials than submeshes, the extra materials reuse the last submesh.
instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
 
// Groups instances by material. Each material becomes one combined mesh.
ArrayList objects = (ArrayList)materialToMesh[materials[m]];
if (objects != null) {
objects.Add(instance);
}
else {
objects = new ArrayList ();
objects.Add(instance);
materialToMesh.Add(materials[m], objects);
}
 
}
 
// Sources are hidden, not destroyed.
curRenderer.enabled = false;
}
}
 
foreach (DictionaryEntry de in materialToMesh) {
ArrayList elements = (ArrayList)de.Value;
MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
 
// We have a maximum of one material, so just attach the mesh to our own game object
if (materialToMesh.Count == 1) {
// Make sure we have a mesh filter & renderer
if (GetComponent(typeof(MeshFilter)) == null)
gameObject.AddComponent(typeof(MeshFilter));
 
// If this object's own renderer was disabled above, it is re-enabled below.
if (!GetComponent("MeshRenderer"))
gameObject.AddComponent("MeshRenderer");
 
MeshFilter filter = (MeshFilter)GetComponent (typeof(MeshFilter));
filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
renderer.material = (Material)de.Key;
renderer.enabled = true;
}
// We have multiple materials to take care of, build one mesh / gameobject for each material
// and parent it to this object
else {
GameObject go = new GameObject("Combined mesh");
go.transform.parent = transform;
// Identity local transform, because the vertices are already in this object's local space.
go.transform.localScale = Vector3.one;
go.transform.localRotation = Quaternion.identity;
go.transform.localPosition = Vector3.zero;
go.AddComponent(typeof(MeshFilter));
go.AddComponent("MeshRenderer");
go.renderer.material = (Material)de.Key;
MeshFilter filter = (MeshFilter)go.GetComponent (typeof(MeshFilter));
filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
}
}
	}
}
