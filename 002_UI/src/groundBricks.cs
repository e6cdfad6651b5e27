 /*
  * Sets a floor brick's emissive brightness from its shading value and can hide or restore one of
  * three shadow objects chosen by correctShadow.
  */
 using UnityEngine;

public class groundBricks : MonoBehaviour {
	
	public Renderer brickMaterial;

	public int shading;
	
	public GameObject shadowTower;
	public GameObject shadowSmallTower;
	public GameObject shadowBuilding;
	
	public int correctShadow;
	
	// Use this for initialization
	void Start () 
	{
		if(brickMaterial)
		{
			// Shading is scaled by 1.3, capped at 255 and normalised; for example shading 100
			// gives 130/255, about 0.51 grey.
			float c = Mathf.Clamp(shading * 1.3f, 0f, 255f) / 255f;
			Color colorLiteSetting = new Vector4(c, c, c, 0f);
			brickMaterial.material.SetColor("_EmisColor", colorLiteSetting);
		}
	}
	
	public void SetupTile(int tileType)
	{
	}
	
	private void DarkenTile()
	{
		shadowTower.SetActive(false);
		shadowBuilding.SetActive(false);
		shadowSmallTower.SetActive(false);
	}
	
	private void RestoreTile()
	{
		// Values other than 1, 2 or 3 leave every shadow hidden.
		switch(correctShadow)
		{
			case 1:
			shadowTower.SetActive(true);
			break;
			
			case 2:
			shadowBuilding.SetActive(true);
			break;
			
			case 3:
			shadowSmallTower.SetActive(true);
			break;
		}
	}
}
