using Xunit;
public class DbgTests : GameTest
{
	[Fact] public void A() { System.Console.WriteLine("A " + Common.isFirstLoad + " " + Common.HaveRoleData.Count + " " + Common.propsData.Count); Launch(); System.Console.WriteLine("A2 " + Common.isFirstLoad + " " + Common.HaveRoleData.Count + " " + Common.propsData.Count);  }
	[Fact] public void B() { System.Console.WriteLine("B " + Common.isFirstLoad + " " + Common.HaveRoleData.Count+ " " + Common.propsData.Count);  typeof(Common).TypeInitializer.Invoke(null, null); System.Console.WriteLine("B2 " + Common.isFirstLoad + " " + Common.HaveRoleData.Count+ " " + Common.propsData.Count); }
}
