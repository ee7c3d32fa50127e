/*
 * Drives Scene, which prints a start-up text in opening and answers each Run command with text,
 * and checks that text for the reminders, the signed-in packs, the achievements and the app of the
 * day.
 */
using System.Text.RegularExpressions;
using Xunit;

// The reminders and the plugin's events, through the example's scene.
public class PluginTests {

	/// <summary>
	/// Counts each literal occurrence of "reminder in", one per scheduled reminder.
	/// </summary>
	static int reminders(string shown) {
		return Regex.Matches(shown, "reminder in").Count;
	}

	[Fact]
	public void SevenRemindersAreScheduledAtStartAndStaySevenOnPauseAndResume() {
		Scene scene = new Scene();
		Assert.Equal(7, reminders(scene.opening));
		Assert.Contains("reminder in 1 days: The snakes of Snakes are hungry: come back and feed them!\n", scene.opening);
		Assert.Contains("reminder in 21 days: The snakes of Snakes are hungry", scene.opening);
		Assert.Contains("reminder in 35 days: Your snakes miss you. Open Snakes and play a level!\n", scene.opening);
		Assert.Equal(7, reminders(scene.Run("pause")));
		Assert.Equal(7, reminders(scene.Run("resume")));
	}

	[Fact]
	public void SignInLoadsTheSavedProgressAndAFailedLoadKeepsIt() {
		Scene scene = new Scene();
		Assert.Equal("packs:  1 Hole+Check_On  2 Hole+Snake01_Hole_Start\n", scene.Run("signin 2 1"));
		// A bare signin, with no saved values, still shows the packs loaded before.
		Assert.Equal("packs:  1 Hole+Check_On  2 Hole+Snake01_Hole_Start\n", scene.Run("signin"));
		Assert.StartsWith("levels of pack 2:  1 Apple_05  2 Apple_04\n", scene.Run("pack 2"));
	}

	[Fact]
	public void LoadedAchievementsFillTheStepsByIOSId() {
		Scene scene = new Scene();
		Assert.StartsWith("achievements steps: ios_pack1=3 ios_pack2=1\n", scene.Run("achievements and_pack1:3 and_pack2:1"));
		// The second load raises pack 1 to 5 and leaves pack 2 at its earlier 1.
		Assert.StartsWith("achievements steps: ios_pack1=5 ios_pack2=1\n", scene.Run("achievements and_pack1:5"));
	}

	[Fact]
	public void AppOfTheDayIsHandedOn() {
		Assert.StartsWith("app of the day: Garden Quest\n", new Scene().Run("appoftheday Garden Quest"));
	}
}
