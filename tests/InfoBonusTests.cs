/*
 * Drives the activation dialog with xUnit, finding controls by name and clicking buttons as a user
 * would. Each test opens a fresh dialog and disposes it. Because every PublicSys call shown
 * returns false, the tests check the refusal paths: the form either stays on the details step or
 * moves to the info page.
 */
using System.Windows.Forms;
using Xunit;

namespace BridaRex.Tests
{
	public class InfoBonusTests
	{
		/// <summary>
		/// Searches child controls recursively and takes the first match, so a missing name throws
		/// IndexOutOfRangeException and a wrong type throws InvalidCastException.
		/// </summary>
		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		private static InfoBonus Open()
		{
			InfoBonus form = new InfoBonus("PROD-1", "Sample App");
			// The form must be shown, because Visible reads false for any control whose form is
			// hidden.
			form.Show();
			return form;
		}

		[Fact]
		public void OpensOnTheDetailsStep()
		{
			using (InfoBonus form = Open())
			{
				Assert.Equal("Activate Sample App", form.Text);
				Assert.True(Find<GroupBox>(form, "grpYourDet").Visible);
				Assert.False(Find<GroupBox>(form, "grpRegCode").Visible);
				Assert.False(Find<GroupBox>(form, "grpInfo").Visible);
			}
		}

		[Fact]
		public void DetailsStepNeedsBothFieldsAndStaysWhenTheServerRefusesTheCodeRequest()
		{
			using (InfoBonus form = Open())
			{
				Button next = Find<Button>(form, "btnNext");
				// Both fields are empty here, yet the label names the email, so the email message
				// is the one the form reports.
				next.PerformClick();
				Assert.Equal("Please type your email address.", Find<Label>(form, "lblErr").Text);
				Assert.True(Find<GroupBox>(form, "grpYourDet").Visible);

				Find<TextBox>(form, "txtName").Text = "Ann";
				Find<TextBox>(form, "txtEmail").Text = "ann@example.org";
				next.PerformClick();
				Assert.True(Find<GroupBox>(form, "grpYourDet").Visible);
				Assert.False(Find<GroupBox>(form, "grpRegCode").Visible);
			}
		}

		[Fact]
		public void CodeStepShowsTheInfoPageForARefusedCodeAndPrevGoesBackToTheDetails()
		{
			using (InfoBonus form = Open())
			{
				// Goes straight to the code step, since the refused request keeps the form from
				// leaving the details step.
				form.ShowPanel(InfoBonus.RegPanel.pnlGetRegCode);
				Button next = Find<Button>(form, "btnNext");
				Button prev = Find<Button>(form, "btnPrev");
				Assert.True(Find<GroupBox>(form, "grpRegCode").Visible);
				Assert.True(prev.Enabled);

				next.PerformClick();
				Assert.Equal("Please type your Order/Registration code.", Find<Label>(form, "lblErr").Text);
				Assert.True(Find<GroupBox>(form, "grpRegCode").Visible);

				Find<TextBox>(form, "txtRegCode").Text = "ABCD-1234";
				next.PerformClick();
				Assert.True(Find<GroupBox>(form, "grpInfo").Visible);
				Assert.StartsWith("The registration code you typed could not be verified", Find<Label>(form, "lblInfo").Text);
				Assert.False(next.Enabled);

				prev.PerformClick();
				Assert.True(Find<GroupBox>(form, "grpYourDet").Visible);
				Assert.False(Find<GroupBox>(form, "grpInfo").Visible);
			}
		}

		[Fact]
		public void GetLicKeyReturnsAnEmptyKeyWhenClosed()
		{
			using (InfoBonus form = new InfoBonus("PROD-1", "Sample App"))
			{
				// Clicks Close as soon as the dialog appears, so GetLicKey returns without any key
				// being entered.
				form.Shown += (sender, e) => Find<Button>(form, "btnClose").PerformClick();
				Assert.Equal("", form.GetLicKey());
			}
		}
	}
}
