using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's time, input and objects are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of shared/JOBS.md, driven as the example drives the scene.</summary>
public class JobTests
{
	readonly Scene scene;
	readonly MenuScript menu;
	readonly HorseController horse;
	readonly SideActivities side;

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		scene = Scene.Load();
		menu = scene.menu;
		horse = scene.controller;
		side = scene.side;
	}

	static int Live(GameObject[] objects) { return objects.Count(o => o != null); }

	[Fact]
	public void J1_PlayGameStartsARun()
	{
		scene.horse.transform.position = new Vector3(5, 0, 0);
		scene.Click("PlayGame");
		Assert.False(menu.menuPage.activeSelf);
		Assert.True(menu.gameOn.activeSelf && menu.horses[0].activeSelf && horse.enabled);
		Assert.Equal(13, Live(side.instance1));
		Assert.Equal(13, Live(side.instance4));
		Assert.Equal(4, Live(side.instance5));
		Assert.Equal(4, Live(side.instance6));
		Assert.Equal(-0.06f, scene.horse.transform.position.x, 3);
		Assert.True(scene.horse.GetComponent<Rigidbody>().useGravity);
	}
}
