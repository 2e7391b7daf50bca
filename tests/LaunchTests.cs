using Xunit;

public class LaunchTests
{
	const string Title = "Root/Camera/ContainerMain";

	[Fact]
	public void LaunchShowsTheTitleAfterTheSplashAndEscapeQuits()
	{
		using (Play play = new Play().Start())
		{
			play.Run("wait 5");
			Assert.True(Play.Up(Title + "/AnchorMiddleCenter/ButtonStart"));
			Assert.True(Play.Up(Title + "/AnchorTopLeft/ButtonHelp"));
			Assert.False(Play.Up("Root/Camera/ContainerSplash"));
			Assert.Equal("top", ZennoVik.ResourceLoader.instance.currentBGM);
			Assert.Equal("Top/title", ZennoVik.ResourceLoader.instance.lastVoice);
			play.Run("key escape");
			Assert.True(play.host.quit);
		}
	}
}
