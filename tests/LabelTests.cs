/*
 * Checks the money label's dot grouping on a three, a four and a seven digit amount, with one
 * label update for each.
 */
using Xunit;

public class LabelTests
{
	[Fact]
	public void MoneyLabelGroupsDigitsWithDots()
	{
		var gm = Game.New();
		foreach (var (money, text) in new[] { (1234, "1.234"), (1234567, "1.234.567"), (123, "123") })
		{
			gm.Money = money;
			gm.UpdateMoneyLabel();
			Assert.Equal(text, gm.MoneyLabel.text);
		}
	}
}
