/*
 * Drives the people page and the info hub as pages of a DIY dialog, invoking their non-public
 * handlers by name. show calls Ui.Shipped("content") before loading a page into the dialog, and
 * then pumps messages once. names reads the 18 grid name labels and skips blank ones. The
 * subscribe helpers run an action, record each dialog it opens and close it. The tests cover
 * paging of the 20 profiles, an empty profile folder, search by name and by ranges, handing a
 * photo to the SMS composer, and the subscription dialogs of the hub's tiles and sections.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.ContentPanels.CoolPeople;
using LormeVik.ContentPanels.CoolWorld;
using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;
using LormeVik.SMSMessage;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The people page (20 shipped profiles) and the info hub, each shown in a DIY dialog as the home screen shows it.
	/// </summary>
	public class ContentHubTests
	{
		static void show(DIYFormDialog dialog, Control page)
		{
			// Called before every page load; the people page reads profiles from
			// content/coolpeople under the startup path, as the folder move in the empty-page test
			// shows.
			Ui.Shipped("content");
			dialog.Show();
			dialog.showContentPage(page);
			Application.DoEvents();
		}

		static void click(object o, string handler)
		{
			// Passes null as sender, so only handlers that ignore their sender can be driven this
			// way.
			Ui.Call(o, handler, null, EventArgs.Empty);
		}

		/// <summary>A handler of the sport panel, which it has from the amusement panel.</summary>
		static void sportClick(SportPanel sport, string handler)
		{
			// The handler is looked up as a non-public instance method declared on AmusementPanel
			// and invoked with the SportPanel as its target. GetMethod gives null for an unknown
			// name, and Invoke throws if the target is not an AmusementPanel.
			typeof(AmusementPanel).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sport, new object[] { null, EventArgs.Empty });
		}

		static string text(object o, string name)
		{
			return ((Control)Ui.Get(o, name)).Text;
		}

		/// <summary>The names the grid shows, slot 1 to 18, blank slots left out.</summary>
		static ArrayList names(CoolPeopleContentPanel page)
		{
			ArrayList list = new ArrayList();
			for (int i = 1; i <= 18; i++)
			{
				// A slot with an empty name label holds no profile, so it is left out of the
				// count.
				if (text(page, "nameLabel" + i) != "")
					list.Add(text(page, "nameLabel" + i));
			}
			return list;
		}

		static CoolPeopleContentPanel people(DIYFormDialog dialog)
		{
			CoolPeopleContentPanel page = new CoolPeopleContentPanel();
			page.setDIYDialog(dialog);
			show(dialog, page);
			return page;
		}

		static ArrayList subscribe(object o, string handler)
		{
			return subscribe(delegate { click(o, handler); });
		}

		/// <summary>Runs the double-click and returns the dialogs it opened, each with " drawn" when its picture loaded.</summary>
		static ArrayList subscribe(Action action)
		{
			ArrayList shown = new ArrayList();
			Ui.Dialogs(action, delegate(Form d)
			{
				// A non-null Logo field is taken as the dialog's picture having loaded, which adds
				// " drawn" to the type name.
				shown.Add(d.GetType().Name + (Ui.Get(d, "Logo") != null ? " drawn" : ""));
				d.Close();
			});
			return shown;
		}

		[Fact]
		public void PeoplePageShowsEighteenProfilesAndTheRestOnPageTwo()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				CoolPeopleContentPanel page = people(dialog);
				// 20 profiles fill all 18 slots of page 1, and the 18th slot has its photo.
				Assert.Equal(18, names(page).Count);
				Assert.NotNull(((CoolButton)Ui.Get(page, "coolButton18")).OriginalImage);

				click(page, "nextCoolButton_Click");
				Assert.Equal("2", text(page, "pageTextBox"));
				// Page 2 holds the remaining 2 profiles in slots 1 and 2. Slot 3 is left with no
				// photo and blank labels.
				Assert.Equal(2, names(page).Count);
				Assert.Null(((CoolButton)Ui.Get(page, "coolButton3")).OriginalImage);
				Assert.Equal("", text(page, "heightLabel3"));

				click(page, "firstPageCoolButton_Click");
				Assert.Equal(18, names(page).Count);
			}
		}

		[Fact]
		public void PeoplePageWithoutItsFolderIsEmptyAndStaysOnPageOne()
		{
			Ui.Shipped("content");
			string female = System.IO.Path.Combine(Application.StartupPath, "content/coolpeople/female");
			// The female profiles folder is moved aside and moved back in finally, even when an
			// assertion fails.
			System.IO.Directory.Move(female, female + ".away");
			try
			{
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
				{
					CoolPeopleContentPanel page = new CoolPeopleContentPanel();
					page.setDIYDialog(dialog);
					dialog.Show();
					dialog.showContentPage(page);
					Application.DoEvents();
					click(page, "nextCoolButton_Click");
					click(page, "lastCoolButton_Click");
					// With no profiles, next and last both leave the page number at 1.
					Assert.Equal("1", text(page, "pageTextBox"));
					Assert.Empty(names(page));
				}
			}
			finally
			{
				System.IO.Directory.Move(female + ".away", female);
			}
		}

		[Fact]
		public void PeopleSearchFindsByNameAndByHeightAndWeight()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				CoolPeopleContentPanel page = people(dialog);
				// 吳嘉敏: the 9th profile, 50 kg, 166 cm, from 香港.
				((TextBox)Ui.Get(page, "nameTextBox")).Text = "\u5433\u5609\u654f";
				click(page, "searchCoolButton_Click");
				// The search shows one profile, in slot 1, with all its labels filled from that
				// profile.
				Assert.Equal(new object[] { "\u5433\u5609\u654f" }, names(page).ToArray());
				Assert.Equal("\u5973", text(page, "sexLabel1"));
				Assert.Equal("\u9999\u6e2f", text(page, "countryLabel1"));
				Assert.Equal("50", text(page, "weightLabel1"));
				Assert.Equal("166", text(page, "heightLabel1"));
				Assert.NotNull(((CoolButton)Ui.Get(page, "coolButton1")).OriginalImage);

				// Heights 150..160 are the first six profiles; 44 kg and up leaves the 3rd to the 6th.
				((TextBox)Ui.Get(page, "nameTextBox")).Text = "";
				((TextBox)Ui.Get(page, "heightFromTextBox")).Text = "150";
				((TextBox)Ui.Get(page, "heightToTextBox")).Text = "160";
				((TextBox)Ui.Get(page, "weightFromTextBox")).Text = "44";
				click(page, "searchCoolButton_Click");
				ArrayList found = names(page);
				// Both lists are sorted first, so the check does not depend on the order the
				// search fills the slots.
				found.Sort();
				ArrayList expected = new ArrayList(new string[] { "\u5f35\u5bb6\u6167", "\u738b\u601d\u7a4e", "\u6797\u4f69\u73ca", "\u5468\u8a69\u96c5" });
				expected.Sort();
				Assert.Equal(expected.ToArray(), found.ToArray());
			}
		}

		[Fact]
		public void PeoplePhotoDoubleClickOpensTheSmsComposerWithTheGreeting()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				CoolPeopleContentPanel page = people(dialog);
				// Unlike click, this passes the photo button itself as the sender.
				Ui.Call(page, "coolButton5_DoubleClick", Ui.Get(page, "coolButton5"), EventArgs.Empty);
				Application.DoEvents();
				SMSMessageBoxPanel sms = dialog.getSMSMessageBoxPanel();
				Assert.True(sms.Visible);
				Assert.False(page.Visible);
				Assert.Equal("Hi, May i be your friend !!!", text(sms, "txtBoxMessage"));
				// The composer gets a fixed greeting, and its recipient box shows asterisks rather
				// than a number.
				Assert.Equal("********", text(sms, "txtBoxPeople"));
			}
		}

		[Fact]
		public void SportTileShowsTheSportPanelWhoseTilesSubscribe()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord))
			{
				CoolWorldContentPanel hub = new CoolWorldContentPanel();
				show(dialog, hub);
				SportPanel sport = (SportPanel)Ui.Get(hub, "sportPanel1");
				Assert.False(sport.Visible);
				click(hub, "coolButton1_Click");
				Assert.True(sport.Visible);
				// The sport panel is the hub's child found at (20, 130), so it covers that point
				// of the main panel.
				Assert.Same(sport, ((Control)Ui.Get(hub, "mainPanel")).GetChildAtPoint(new Point(20, 130)));

				sportClick(sport, "homeCoolButton_Click");
				Assert.False(sport.Visible);
				click(hub, "coolButton1_Click");
				// A double-click on a sport tile opens one subscription dialog with its picture,
				// and the sport panel is hidden afterwards.
				Assert.Equal(new object[] { "SubscriptionSuccessDialog drawn" }, subscribe(delegate { sportClick(sport, "coolButton2_DoubleClick"); }).ToArray());
				Assert.False(sport.Visible);
			}
		}

		[Fact]
		public void HubTilesAndSectionTilesShowTheSubscriptionDialog()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord))
			{
				CoolWorldContentPanel hub = new CoolWorldContentPanel();
				show(dialog, hub);
				foreach (string tile in new string[] { "coolButton7", "coolButton8", "coolButton10" })
				{
					Assert.Equal(new object[] { "SubscriptionSuccessDialog drawn" }, subscribe(hub, tile + "_DoubleClick").ToArray());
					// Hub tiles leave the hub shown after their dialog closes.
					Assert.True(hub.Visible);
				}
				foreach (string section in new string[] { "amusementPanel1", "econPanel1", "luckPanel1", "markSixPanel1" })
				{
					Control panel = (Control)Ui.Get(hub, section);
					// Section panels start hidden, so each is shown by hand. Its first tile's
					// double-click then hides it again.
					panel.Visible = true;
					Assert.Equal(new object[] { "SubscriptionSuccessDialog drawn" }, subscribe(panel, "coolButton1_DoubleClick").ToArray());
					Assert.False(panel.Visible);
				}
			}
		}
	}
}
