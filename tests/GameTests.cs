/*
 * Checks the ghost camera scene: the webcam texture and layout after building, the start button
 * and the turn toggle with their filters and ghost fade, and the ghost's self-timer. It also
 * checks how the SuperComputer filter copies static values into its private material each frame,
 * and the JSON string lookup.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Fact]
	public void StartButtonShowsTheShowAndTheGhostFadesWithTheDrunkFilter()
	{
		Program.BuildScene();
		var game = One<GameController>();
		var camera = (WebCamTexture)game.imgCam.texture;
		Assert.True(camera.isPlaying);
		Assert.Equal(640, game.imgCam.rectTransform.sizeDelta.x);
		Assert.Equal(480, game.cS.referenceResolution.y);

		game.btnStartShow();
		Assert.False(game.goHide.activeSelf);
		Assert.True(game.goShow1.activeSelf);
		Assert.True(game.filStart1.enabled && game.filStart2.enabled);

		game.btnTurn();
		Assert.True(game.filG3.enabled);
		// 2 s is 60 frames: the ghost's alpha rises to at least 0.8, then after the second turn it
		// falls back to 0.
		Player.Run(2);
		Assert.InRange(game.img.color.a, 0.8f, 1f);
		game.btnTurn();
		Assert.False(game.filG3.enabled);
		Player.Run(2);
		Assert.Equal(0, game.img.color.a);

		game.Show(false);
		Assert.False(camera.isPlaying);
	}

	[Fact]
	public void GhostTurnsItselfOnAfterFiveToFifteenSeconds()
	{
		Program.BuildScene();
		var game = One<GameController>();
		game.btnStartShow();
		// 4.9 s is 147 frames, before the earliest turn; the loop then steps single frames up to
		// 15.1 s.
		Player.Run(4.9f);
		Assert.False(game.turned);
		for (float t = 4.9f; !game.turned && t < 15.1f; t += Player.FrameTime) Player.Frame();
		Assert.True(game.turned);
	}

	static Material SuperComputerMaterial(CameraFilterPack_AAA_SuperComputer filter)
	{
		// SCMaterial is private, so reflection reads it.
		return (Material)typeof(CameraFilterPack_AAA_SuperComputer).GetField("SCMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filter);
	}

	[Fact]
	public void SuperComputerTakesTheChangedValuesIntoItsMaterialEachFrame()
	{
		Program.BuildScene();
		var filter = One<CameraFilterPack_AAA_SuperComputer>();
		// The first frame runs Start, so the values set afterwards are taken in by the second
		// frame.
		Player.Frame();
		CameraFilterPack_AAA_SuperComputer.ChangeValue = 3;
		CameraFilterPack_AAA_SuperComputer.ChangeRadius = 0.5f;
		Player.Frame();
		Assert.Equal(3, filter.ShapeFormula);
		Assert.Equal(3, SuperComputerMaterial(filter).GetFloat("_Value"));
		Assert.Equal(0.5f, SuperComputerMaterial(filter).GetFloat("_Radius"));
	}

	[Fact]
	public void SuperComputerBlitsPlainlyWithoutShaderAndTurnsOffWithoutImageEffects()
	{
		Program.BuildScene();
		var filter = One<CameraFilterPack_AAA_SuperComputer>();
		Player.Frame();
		filter.SCShader = null;
		CameraFilterPack_AAA_SuperComputer.ChangeValue = 7;
		Player.Frame();
		Assert.Equal(7, filter.ShapeFormula);
		// Without a shader, ShapeFormula follows ChangeValue but the material's _Value stays at
		// 10.
		Assert.Equal(10, SuperComputerMaterial(filter).GetFloat("_Value"));
		// Reset empties the scene and restarts time, so the scene is built again for the second
		// case.
		Player.Reset();

		Program.BuildScene();
		filter = One<CameraFilterPack_AAA_SuperComputer>();
		SystemInfo.supportsImageEffects = false;
		Player.Frame();
		Assert.False(filter.enabled);
	}

	[Fact]
	public void JsonLookupGivesTheStringOrNull()
	{
		JsonTools.json = "{\"image\":\"a.png\",\"n\":\"1\"}";
		Assert.Equal("a.png", JsonTools.getString("image"));
		Assert.Null(JsonTools.getString("missing"));
		// A null document gives null rather than throwing.
		JsonTools.json = null;
		Assert.Null(JsonTools.getString("image"));
	}
}
