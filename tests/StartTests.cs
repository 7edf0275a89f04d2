using NUnit.Framework;

namespace ExplorerClientApplication
{
	[TestFixture]
	public class StartTests
	{
		[Test]
		public void VersionString()
		{
			Assert.AreEqual("4.02", Misc.VersioneStr());
		}
	}
}
