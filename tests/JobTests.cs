using System.Text.RegularExpressions;
using Xunit;

public class JobTests : Game
{
	static float Alpha(string screen) => float.Parse(Regex.Match(screen, @"logo \(400, 240\) color \(1, 1, 1, ([\d.]+)\)").Groups[1].Value);

	[Fact]
	public void SplashFadesInHoldsFadesOutAndLoadsTheNextScene()
	{
		Start();
		Assert.Equal(0.5f, Alpha(Run("wait 1", "show")), 2);
		Assert.True(Alpha(Run("wait 1.5", "show")) >= 1);
		Assert.InRange(Alpha(Run("wait 1.5", "show")), 0.2f, 0.9f);
		Assert.Contains("scene logo", Run("wait 3"));
		Assert.Contains("scene menu", Run("wait 7"));
	}
}
