using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	public FrameworkTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void KeyValueStorageKeepsItsValuesInAFileAcrossSessions()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "kvs-test-" + System.Guid.NewGuid());
		KeyValueStorage.Init();
		KeyValueStorage tutorial = KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL);
		tutorial.SetValue("seen", true);
		tutorial.SetValue<int>("count", 3);
		tutorial.SetValue("ids", "a;b");
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue("seen", false);

		KeyValueStorage.Init();
		tutorial = KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL);
		Assert.True(tutorial.GetValue("seen", false));
		Assert.Equal(3, tutorial.GetValue<int>("count", 0));
		Assert.Equal("a;b", tutorial.GetValue("ids", null));
		Assert.Equal("none", tutorial.GetValue("missing", "none"));
		Assert.False(KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue("seen", true));

		tutorial.RemoveAllKeys();
		Assert.Empty(tutorial.GetKeys());
	}

	[Fact]
	public void WeightedRandomNeverPicksAZeroWeight()
	{
		List<int> items = new List<int> { 0, 1, 2 };
		for (int i = 0; i < 200; i++)
		{
			Assert.NotEqual(0, items.Random(x => x));
		}
		Assert.Equal(0, new List<int>().Random(x => 1));
	}

	[Fact]
	public void HelpersParseHashAndDecode()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtility.CalculateMD5HashFromString("abc"));
		Assert.Equal("{\"exp\":1000}", HashUtility.Base64UrlDecode("eyJleHAiOjEwMDB9"));
		Assert.Null(ParseUtility.ParseEnum(typeof(ForceSide), "1"));
		Assert.Equal(ForceSide.DARK_SIDE, ParseUtility.ParseEnum<ForceSide>("DARK_SIDE", "test"));
		Assert.Equal(1.23f, 1.239f.TruncateUsingFloor(2), 3);
	}

	[Fact]
	public void MakeChildNormalizesTheChildAndSetsItsLayer()
	{
		GameObject parent = new GameObject("Parent");
		GameObject child = new GameObject("Child");
		new GameObject("Grandchild").transform.SetParent(child.transform);
		child.transform.localPosition = new Vector3(5f, 5f, 5f);

		parent.transform.MakeChild(child.transform, 8);

		Assert.Equal(Vector3.zero, child.transform.localPosition);
		Assert.Equal(8, child.transform.GetChild(0).gameObject.layer);
		Assert.Equal("Parent/Child/Grandchild", child.transform.GetChild(0).gameObject.PathName());
	}

	[Fact]
	public void EntitiesHigherOnTheMapStandFurtherBack()
	{
		VectorUtils.SetMapHeight(768f);
		Assert.True(VectorUtils.GetEntityPosition3D(new Vector2(0f, 600f)).z > VectorUtils.GetEntityPosition3D(new Vector2(0f, 100f)).z);
		Assert.Equal(new Vector2(1f, 2f), new Vector3(1f, 2f, 3f).GetPosition2D());
	}
}
