/*
 * Plays mouse drags and frames through the town map and a sample scene. Drag moves the held mouse
 * in even steps over frames+1 frames, then releases it for one frame. The tests check map
 * scrolling and its limit, the glide after a flick, a collider stopping a drag, a shake that
 * returns home, and a cube that goes out and back.
 */
using UnityEngine;

public class MapSampleTests
{
	static void Drag(Vector3 from, Vector3 to, int frames)
	{
		for (int i = 0; i <= frames; i++)
		{
			Input.SetMouse(from + (to - from) * ((float)i / frames), true);
			Engine.Frame();
		}
		Input.SetMouse(to, false);
		Engine.Frame();
	}

	[Fact]
	public void DragScrollsWithinTheMapAFlickGlidesAndUiSwallowsIt()
	{
		TestGame.Load("GAME_MAIN");
		TestGame.Frames(30);
		Transform map = TestGame.Find("MainScene/Map").transform;
		Drag(new Vector3(600, 300, 0), new Vector3(500, 250, 0), 20);
		// A drag of (-100, -50) moves the map by that same amount.
		Assert.Equal(new Vector3(-100, -50, 0), map.localPosition);
		Drag(new Vector3(600, 300, 0), new Vector3(0, 300, 0), 20);
		// A further 600 pixels left would reach -700, but the map stops at -480.
		Assert.Equal(-480, map.localPosition.x);

		// A fast 100-pixel drag over 2 frames keeps the map moving after release, at least 50 more
		// within 40 frames.
		Drag(new Vector3(300, 300, 0), new Vector3(400, 300, 0), 2);
		float released = map.localPosition.x;
		TestGame.Frames(40);
		Assert.True(map.localPosition.x > released + 50);

		GameObject ui = new GameObject("Ui");
		// This collider covers the press point, so the drag must leave the map where it was.
		ui.AddComponent<BoxCollider>().size = new Vector3(200, 200, 0);
		Vector3 before = map.localPosition;
		Drag(new Vector3(480, 320, 0), new Vector3(400, 300, 0), 20);
		Assert.Equal(before, map.localPosition);
	}

	[Fact]
	public void ShakeShowsEachStepAndEndsWhereItBegan()
	{
		TestGame.Load("GAME_MAIN");
		KMainSceneMap map = TestGame.Find("MainScene/Map").GetComponent<KMainSceneMap>();
		Vector3 start = map.transform.localPosition;
		map.SetShake(8);
		int moved = 0;
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			if (map.transform.localPosition != start) moved++;
		}
		// SetShake(8) moves the map off its start in 16 of 30 frames and ends it back at the
		// start.
		Assert.Equal(16, moved);
		Assert.Equal(start, map.transform.localPosition);
	}

	[Fact]
	public void SampleMovesItsObjectAndBringsItBack()
	{
		Engine.Reset();
		Engine.LoadScene("Samples");
		Transform cube = Engine.Find("MoveCube").transform;
		float most = 0;
		for (int i = 0; i < 105; i++)
		{
			Engine.Frame();
			most = System.Math.Max(most, cube.localPosition.x);
		}
		// Within 105 frames the cube peaks at x = 2 and returns to 0.
		Assert.Equal(2, most, 2);
		Assert.Equal(0, cube.localPosition.x, 2);
	}
}
