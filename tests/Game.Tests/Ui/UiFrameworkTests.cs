/*
 * Checks that a destroyed watch is not re-evaluated on later ticks and that an element tree never
 * shown can be destroyed.
 */
using ui.x;
using ui.x.prop;
using Xunit;

namespace Game.Tests.Ui
{
	public class UiFrameworkTests
	{
		[Fact]
		public void DestroyedWatchIsNoLongerEvaluatedAndElementsNeverShownDestroy()
		{
			var calls = 0;
			var watch = AWatch<int>.Watch(() => ++calls);
			BaseProp.Tick();
			var seen = calls;
			watch.Destroy();
			BaseProp.Tick();

			Assert.Equal(seen, calls);
			X.Div()[X.Img("ui.frame.metal")].Destroy();
		}
	}
}
