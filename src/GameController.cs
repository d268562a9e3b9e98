/*
 * Shows a live webcam feed with an overlay image whose alpha fades toward 1 or 0 as a toggle
 * flips, and flickers while fully raised. Starting the show swaps visible objects, enables two
 * filters and launches two endless coroutines: one flips the toggle at random intervals, the other
 * calls the banner hook every 60 seconds. The camera texture is created on the first Show call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : SC_Game
{
	WebCamTexture webCamTexture;
	public RawImage imgCam;
	public CanvasScaler cS;
	public Image img;
	public CameraFilterPack_Color_GrayScale filStart1;
	public CameraFilterPack_TV_Chromatical filStart2;
	public CameraFilterPack_Color_Chromatic_Aberration filG1;
	public CameraFilterPack_Distortion_Dream filG2;
	public CameraFilterPack_FX_Drunk filG3;
	public bool turned = false;
	public GameObject goHide;
	public GameObject goShow1;
	public GameObject goShow2;

	/// <summary>
	/// Overlay alpha from 0 to 1. At speed .9 per second, a full fade takes about 1.1 seconds.
	/// </summary>
	float state = 0;
	float speed = .9f;

	public void btnStartShow()
	{
		goHide.SetActive(false);
		goShow1.SetActive(true);
		filStart1.enabled = true;
		filStart2.enabled = true;


		StartCoroutine(StartAD());

		StartCoroutine(StartGhosts());
	}

	IEnumerator StartGhosts()
	{
		while(true)
		{
			// A new delay is drawn each time, so flips come at irregular gaps between 5 and 15
			// seconds.
			yield return new WaitForSeconds( Random.RandomRange(5f,15f) );

			btnTurn();
	
		}
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);

		// The texture is created once. Later calls only start or stop it.
		if (webCamTexture == null)
		{
			InitCam();
		}

		if (bShow)
		{
			webCamTexture.Play();
		}
		else
		{
			webCamTexture.Stop();
		}


	}

	protected override void GameUpdate()
	{
		var target = turned ? 1f : 0f;

		if (state != target)
		{
			state += (speed * Time.deltaTime) * (turned ? 1f : -1f);
			// Clamping lands state exactly on target after a large frame step, so the state !=
			// target branch stops running.
			if (turned && state > target)
			{
				state = target;
			}
			if (!turned && state < target)
			{
				state = target;
			}
		
			var co = img.color;
		
			co.a = state + (!turned ? 0 : Random.Range(-0.1f,0.1f));
			img.color = co;
		}
		else
		{		
			if (target != 0)
			{
				var co = img.color;			
				// Fully raised, alpha jitters between 0.8 and 1. At 0 it is left alone.
				co.a = target + Random.Range(-0.2f,0f);
				img.color = co;
			}
		}
	}

	void InitCam()
	{
		webCamTexture = new WebCamTexture(640, 480);

		Debug.Log("Camera devices:");
		foreach (var device in WebCamTexture.devices)
		{
			Debug.Log(device.name);
		}
		
		imgCam.texture = webCamTexture;
		imgCam.material.mainTexture = webCamTexture;

			// Sizes come from the requested 640x480, not from what the device delivers.
			var v = new Vector2(webCamTexture.requestedWidth,webCamTexture.requestedHeight);
			imgCam.rectTransform.sizeDelta = v;
			
			img.rectTransform.sizeDelta = v;
			
			cS.referenceResolution = v;
		
	}

	private void Awake()
	{
		base.Awake();		
		Show(true);
	}

	IEnumerator StartAD()
	{
		while(true)
		{
			OSHookBridge.TryToShowBanner();
			yield return new WaitForSeconds(60f);
		}
	}

	public void btnTurn()
	{
		turned = !turned;

		filG3.enabled = turned;
	}

	protected override void GameFixedUpdate()
	{

	}
}
