using UnityEngine;
using UnityEngine.UI;




#if UNITY_5_3 || UNITY_5_4  || UNITY_5_5  || UNITY_5_6  || UNITY_5_7  || UNITY_5_8  || UNITY_5_9
using UnityEngine.SceneManagement;
#endif
[ExecuteInEditMode]
[AddComponentMenu ("Camera Filter Pack/AAA/Super Computer")]
public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour {
	#region Variables
	public Shader SCShader;
	private float TimeX = 1.0f;
	private Vector4 ScreenResolution;
	[Range(-20.0f, 20.0f)]
	public float ShapeFormula = 10.0f;
	
	[Range(0f, 6f)]
	public float Shape = 1f;
	
	[Range(0.0f, 1.0f)]
	public float _AlphaHexa = 1.0f;

	[Range(-4.0f, 4.0f)]
	public float _BorderSize = 1.0f;
	public Color _BorderColor=new Color(0,0.2f,1,1);
	public float _SpotSize=2.5f;

	private Material SCMaterial;

	public static Color ChangeBorderColor;
	public static Color ChangeHexaColor;

	#endregion
	#region Properties	
	Material material
	{
		get
		{
			if(SCMaterial == null)
			{
				SCMaterial = new Material(SCShader);
				SCMaterial.hideFlags = HideFlags.HideAndDontSave;	
			}
			return SCMaterial;
		}
	}
	#endregion
	void Start ()
	{
		Changecenter=center;
		ChangeRadius=Radius;
		ChangeValue=ShapeFormula;
		ChangeAlphaHexa=_AlphaHexa;
		ChangeBorderSize=_BorderSize;
		ChangeBorderColor = _BorderColor;
		ChangeSpotSize = _SpotSize;
		SCShader = Shader.Find("CameraFilterPack/AAA_Super_Computer");
		if(!SystemInfo.supportsImageEffects)
		{
			enabled=false;return;
		}
	}
	
	
	// Postprocess the image
	void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture)
	{
		if (SCShader != null)
		{
			TimeX+=Time.deltaTime/4;
			if (TimeX>100)TimeX=0;
			
			material.SetFloat("_TimeX", TimeX);			
			material.SetFloat("_Value", ShapeFormula);
			material.SetFloat("_Value2", Shape);
			material.SetFloat("_PositionX",center.x);
			material.SetFloat("_PositionY",center.y);
			material.SetFloat("_Radius",Radius);
			material.SetFloat("_BorderSize",_BorderSize);
			material.SetColor("_BorderColor",_BorderColor);
			material.SetFloat("_AlphaHexa",_AlphaHexa);
			material.SetFloat("_SpotSize",_SpotSize);

			material.SetVector("_ScreenResolution",new Vector4(sourceTexture.width,sourceTexture.height,0.0f,0.0f));				
			
			Graphics.Blit (sourceTexture, destTexture, material);
		}
		else
		{
			Graphics.Blit(sourceTexture, destTexture);	
		}
	}
	void OnValidate ()
	{
		ChangeValue=ShapeFormula;
		Changecenter=center;
		ChangeRadius=Radius;
		ChangeBorderSize=_BorderSize;
		ChangeBorderColor = _BorderColor;
		ChangeSpotSize = _SpotSize;
		ChangeAlphaHexa = _AlphaHexa;
	}
	
	public static float ChangeBorderSize=1,ChangeValue,ChangeSpotSize=2.8f,ChangeAlphaHexa=1;
	public Vector2 center=new Vector2(0f,0f);
	public static Vector2 Changecenter;
	public float Radius=0.77f;
	public static float ChangeRadius;
	void Update ()  
	{
		if (Application.isPlaying)
		{
			ShapeFormula=ChangeValue;
			center=Changecenter;
			Radius=ChangeRadius;
			
			_BorderSize=ChangeBorderSize;
			_BorderColor=ChangeBorderColor;
			_SpotSize=ChangeSpotSize;
			_AlphaHexa=ChangeAlphaHexa;
		}
	}
	
	
	// Removes the material from memory
	void OnDisable ()
	{
		if(SCMaterial)
		{
			DestroyImmediate(SCMaterial);	
		}
	}
}
