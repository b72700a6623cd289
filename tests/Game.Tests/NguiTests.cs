using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NguiTests
{
	public NguiTests()
	{
		Engine.Reset();
		UICamera.StopBlockingInput();
		UICamera.ContinueBlockingInput();
	}

	[Fact]
	public void LabelFillsItsTextWithLocalizationParameters()
	{
		UILabel label = new GameObject("Timer").AddComponent<UILabel>();
		label.text = "{0}:{1:00}";
		label.SetLocalizationParameters(3, 7);
		Assert.Equal("3:07", label.text);

		label.text = "{0} days";
		Assert.Equal("3 days", label.text);
		label.SetLocalizationParameters(2);
		Assert.Equal("2 days", label.text);
		Assert.Equal(new Vector2(6 * 8f, 16f), label.printedSize);
	}

	[Fact]
	public void ButtonRunsOnClickOnlyWhenEnabledAndInputIsNotBlocked()
	{
		GameObject go = new GameObject("Button");
		UISprite sprite = go.AddComponent<UISprite>();
		UIButton button = go.AddComponent<UIButton>();
		int clicks = 0;
		UIButton clicked = null;
		EventDelegate.Add(button.onClick, () => { clicks++; clicked = UIButton.current; });

		UICamera.Notify(go, "OnClick", null);
		Assert.Equal(1, clicks);
		Assert.Same(button, clicked);
		Assert.Null(UIButton.current);

		UICamera.StartBlockingInput();
		UICamera.Notify(go, "OnClick", null);
		UICamera.PauseBlockingInput();
		UICamera.Notify(go, "OnClick", null);
		Assert.Equal(2, clicks);
		UICamera.ContinueBlockingInput();
		UICamera.StopBlockingInput();

		button.isEnabled = false;
		Assert.Equal(button.disabledColor, sprite.color);
		UICamera.Notify(go, "OnClick", null);
		Assert.Equal(2, clicks);
		button.isEnabled = true;
		Assert.Equal(Color.white, sprite.color);
	}

	[Fact]
	public void MouseClickOnACollidedButtonReachesItThroughTheUICamera()
	{
		GameObject cam = new GameObject("UI Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		cam.transform.position = new Vector3(0f, 0f, -10f);
		GameObject go = new GameObject("Button");
		go.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		UIButton button = go.AddComponent<UIButton>();
		int clicks = 0;
		EventDelegate.Add(button.onClick, () => clicks++);
		Engine.RunFrames(1);

		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.mouseButtonsDown[0] = Input.mouseButtonsHeld[0] = true;
		Engine.RunFrames(1);
		Input.mouseButtonsDown[0] = Input.mouseButtonsHeld[0] = false;
		Engine.RunFrames(1);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void GroupedTogglesKeepOneOnAndReportChanges()
	{
		UIToggle a = new GameObject("A").AddComponent<UIToggle>();
		UIToggle b = new GameObject("B").AddComponent<UIToggle>();
		a.group = b.group = 3;
		a.startsActive = true;
		List<string> changes = new List<string>();
		EventDelegate.Add(a.onChange, () => changes.Add("a=" + UIToggle.current.value));
		EventDelegate.Add(b.onChange, () => changes.Add("b=" + UIToggle.current.value));
		Engine.RunFrames(1);
		Assert.Equal(new[] { "a=True", "b=False" }, changes);

		b.value = true;
		Assert.False(a.value);
		Assert.Same(b, UIToggle.GetActiveToggle(3));
		Assert.Equal(new[] { "a=True", "b=False", "a=False", "b=True" }, changes);

		b.value = false;
		Assert.True(b.value);
	}

	[Fact]
	public void TableLaysOutActiveChildrenInRowsAndColumns()
	{
		UITable table = new GameObject("Table").AddComponent<UITable>();
		table.columns = 2;
		table.padding = new Vector2(5f, 5f);
		for (int i = 0; i < 5; i++)
		{
			GameObject cell = new GameObject("Cell" + i);
			cell.transform.SetParent(table.transform, false);
			UIWidget w = cell.AddComponent<UIWidget>();
			w.width = 100;
			w.height = i == 0 ? 60 : 40;
		}
		table.transform.GetChild(4).gameObject.SetActive(false);
		table.Reposition();

		Assert.Equal(new Vector3(55f, -35f, 0f), table.transform.GetChild(0).localPosition);
		Assert.Equal(new Vector3(165f, -25f, 0f), table.transform.GetChild(1).localPosition);
		Assert.Equal(new Vector3(55f, -95f, 0f), table.transform.GetChild(2).localPosition);
		Assert.Equal(new Vector3(165f, -95f, 0f), table.transform.GetChild(3).localPosition);
		Assert.Equal(210f, table.bounds.size.x, 3);
	}

	[Fact]
	public void SpringPositionArrivesAndCallsOnFinished()
	{
		GameObject go = new GameObject("Moving");
		bool finished = false;
		SpringPosition sp = SpringPosition.Begin(go, new Vector3(100f, 0f, 0f), 15f);
		sp.onFinished = () => finished = true;

		Assert.True(Engine.RunUntil(() => finished, 120));
		Assert.Equal(new Vector3(100f, 0f, 0f), go.transform.localPosition);
		Assert.False(sp.enabled);
	}

	[Fact]
	public void ProgressBarFillsItsFilledSprite()
	{
		GameObject go = new GameObject("Bar");
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.type = UIBasicSprite.Type.Filled;
		UIProgressBar bar = go.AddComponent<UIProgressBar>();
		int changes = 0;
		EventDelegate.Add(bar.onChange, () => changes++);
		bar.value = 0.25f;
		Assert.Equal(0.25f, sprite.fillAmount);
		Assert.Equal(1, changes);
	}

	[Fact]
	public void DraggedCameraMovesAgainstTheDragAndKeepsMomentum()
	{
		GameObject go = new GameObject("List Camera");
		go.AddComponent<Camera>();
		UIDraggableCamera drag = go.AddComponent<UIDraggableCamera>();
		drag.scale = Vector2.up;
		GameObject item = new GameObject("Item");
		item.AddComponent<UIDragCamera>().draggableCamera = drag;

		UICamera.Notify(item, "OnPress", true);
		UICamera.Notify(item, "OnDrag", new Vector2(0f, 10f));
		UICamera.Notify(item, "OnDrag", new Vector2(5f, 10f));
		Assert.Equal(new Vector3(0f, -10f, 0f), go.transform.localPosition);
		UICamera.Notify(item, "OnPress", false);
		Engine.RunFrames(5);
		Assert.True(go.transform.localPosition.y < -10f);
	}

	[Fact]
	public void SpriteButtonSwapsItsSpriteWhilePressed()
	{
		GameObject go = new GameObject("SpriteButton");
		UISprite sprite = go.AddComponent<UISprite>();
		go.SetActive(false);
		UISpriteButton button = go.AddComponent<UISpriteButton>();
		button.mSpriteToChange = sprite;
		button.mNormalSpriteName = "normal";
		button.mPressedSpriteName = "pressed";
		go.SetActive(true);

		go.SendMessage("OnPress", true);
		Assert.Equal("pressed", sprite.spriteName);
		go.SendMessage("OnPress", false);
		Assert.Equal("normal", sprite.spriteName);
	}
}
