using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game's own widgets on the NGUI stand-in: a ZpUIButton on the message box, the check box
	/// group that the tab menus rest on, a ZpUIEventListener's click and a draggable list's rows.
	/// </summary>
	public class WidgetsTests
	{
		// Stands for the screen that opened the box; the garage's upgrade info listens for this name.
		class UpgradeListener : MonoBehaviour
		{
			public int m_nCount;

			void StartUpgradeNormal()
			{
				m_nCount++;
			}
		}

		// Counts what a check box tells its receiver, as a tab's PressCheckButton_* handler gets it.
		class TabListener : MonoBehaviour
		{
			public string m_strLog = "";

			void PressCheckButton_Tab(bool _bCheck)
			{
				m_strLog += _bCheck ? "1" : "0";
			}
		}

		// Hears the names that a ZpUIEventListener's click broadcasts.
		class ClickListener : MonoBehaviour
		{
			public string m_strLog = "";

			void ClickA()
			{
				m_strLog += "A";
			}

			void ClickB(string _strParam)
			{
				m_strLog += "B" + _strParam;
			}
		}

		// A row of a draggable list, as a screen's row script is.
		class ListRow : ZpGeneralContents
		{
			public override void Initialize(ZpParameter parms = null)
			{
			}
		}

		// The select-item message box as its prefab holds it: the first price button is a ZpUIButton
		// whose UIButtonMessage sends Press_Comfirm to the box. The box is built inactive and
		// switched on, as an instantiated prefab wakes.
		static ZpMessageBox BuildMessageBox(out ZpUIButton _priceButton)
		{
			new GameObject("SceneManager").AddComponent<ZpSceneManager>();
			new GameObject("GlobalGUI").AddComponent<ZpGlobalGUI>();

			GameObject box = new GameObject("prefabMessageBoxSelectItem");
			box.SetActive(false);

			GameObject button = new GameObject("SelectItemBtn_1");
			button.transform.parent = box.transform;
			button.AddComponent<BoxCollider>();
			button.AddComponent<UISprite>();
			_priceButton = button.AddComponent<ZpUIButton>();
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = box;
			message.functionName = "Press_Comfirm";

			ZpMessageBox messageBox = box.AddComponent<ZpMessageBox>();
			messageBox.m_SelectItemBtn_1 = _priceButton;
			box.SetActive(true);

			// As ZpGlobalGUI.CreateDialogSelectItem sets it up.
			messageBox.hBroadcastYes = "StartUpgradeNormal";
			messageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, true, false, null, null, null, null, "300", null));
			EngineHost.Frame();
			return messageBox;
		}

		[Fact]
		public void PriceButtonConfirmsTheBoxOnlyWhileEnabled()
		{
			EngineHost.Reset();
			UpgradeListener listener = new GameObject("UpgradeInfo").AddComponent<UpgradeListener>();
			ZpEventListener.AddListener("StartUpgradeNormal", listener);

			ZpUIButton priceButton;
			ZpMessageBox box = BuildMessageBox(out priceButton);
			priceButton.isEnabled = false;
			UICamera.Tap(priceButton.gameObject);
			EngineHost.Frame();
			Assert.Equal(0, listener.m_nCount);
			Assert.True(box != null);

			priceButton.isEnabled = true;
			UICamera.Tap(priceButton.gameObject);
			EngineHost.Frame();
			Assert.Equal(1, listener.m_nCount);
			// The confirmed box closes itself.
			Assert.True(box == null);
		}

		[Fact]
		public void ClickBroadcastsEachNameWithItsParameter()
		{
			EngineHost.Reset();
			ClickListener listener = new GameObject("Screen").AddComponent<ClickListener>();
			ZpEventListener.AddListener("ClickA", listener);
			ZpEventListener.AddListener("ClickB", listener);

			GameObject button = new GameObject("Button");
			button.AddComponent<BoxCollider>();
			ZpUIEventListener click = button.AddComponent<ZpUIEventListener>();
			click.m_OnClick = "ClickA,ClickB";
			click.m_OnClickParam = ",x";
			EngineHost.Frame();

			UICamera.Tap(button);
			Assert.Equal("ABx", listener.m_strLog);
		}

		[Fact]
		public void CheckBoxesOfOneGroupKeepExactlyOneChecked()
		{
			EngineHost.Reset();
			GameObject root = new GameObject("TabRoot");
			TabListener listener = root.AddComponent<TabListener>();
			ZpUICheckbox[] tabs = new ZpUICheckbox[2];
			for (int i = 0; i < tabs.Length; ++i)
			{
				GameObject tab = new GameObject("Tab" + i);
				tab.transform.parent = root.transform;
				tab.AddComponent<BoxCollider>();
				tabs[i] = tab.AddComponent<ZpUICheckbox>();
				tabs[i].radioButtonRoot = root.transform;
				tabs[i].eventReceiver = root;
				tabs[i].functionName = "PressCheckButton_Tab";
			}
			tabs[0].startsChecked = true;
			EngineHost.Frame();
			Assert.Equal("1", listener.m_strLog);

			// A checked tab stays checked when tapped again.
			UICamera.Tap(tabs[0].gameObject);
			Assert.True(tabs[0].isChecked);

			UICamera.Tap(tabs[1].gameObject);
			Assert.False(tabs[0].isChecked);
			Assert.True(tabs[1].isChecked);
			Assert.Equal("101", listener.m_strLog);

			// Restoring a state in place tells nobody.
			tabs[1].isForceChecked = false;
			Assert.Equal("101", listener.m_strLog);
		}

		// A list of 20 rows showing 2 (cells of 100 in a clip of 250) keeps 6 row objects, two
		// beyond each side of the view; scrolled down a row at a time to row 10, then back up three
		// rows at once, the rows it shows again are refilled.
		[Fact]
		public void DraggableListRefillsTheRowsItScrollsBackTo()
		{
			EngineHost.Reset();
			GameObject row = new GameObject("PrefabListRow");
			row.AddComponent<ListRow>();
			zpPrefabLoadUtil.InstantiatePrefab(null, zpPrefabLoadUtil.kPathGridContents + row.name, row);
			GameObject list = new GameObject("List");
			list.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 100f, 250f);
			GameObject grid = new GameObject("Grid");
			grid.transform.parent = list.transform;
			UIGrid cells = grid.AddComponent<UIGrid>();
			cells.arrangement = UIGrid.Arrangement.Vertical;
			cells.cellHeight = 100f;
			ZpUIDraggablePanelEx panel = list.AddComponent<ZpUIDraggablePanelEx>();
			panel.m_prefebContentsName = row.name;
			panel.Initialize(20, (contents, index) => { });
			for (int i = 0; i < 10; ++i)
				panel.MoveRelative(new Vector3(0f, 100f, 0f));
			panel.MoveRelative(new Vector3(0f, -300f, 0f));
			Assert.NotNull(panel.GetGridItem(7));
			Assert.NotNull(panel.GetGridItem(8));
		}
	}
}
