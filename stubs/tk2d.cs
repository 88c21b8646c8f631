// Small working replacement for 2D Toolkit (tk2d), which no registry serves: sprite collections that
// hold sprite names, sprites that show one of them, and text meshes.
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] spriteNames = new string[0];
	public int GetSpriteIdByName(string name) => System.Array.IndexOf(spriteNames, name);
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public int SortingOrder;
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public string CurrentSpriteName => Collection.spriteNames[spriteId];
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
