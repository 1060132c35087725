using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class P3ScratchTests
{
	readonly ITestOutputHelper o;
	public P3ScratchTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		var gm = Game.New();
		gm.SAVE.SaveGame(); Game.Quit(); gm = Game.Restart();
		Game.Do("wait 1.2", "click GameManager EnterExitCombatMode", "wait 1.1");
		var p = Program.Find("ThirdPersonController").transform;
		o.WriteLine(p.position + " " + p.eulerAngles + " " + p.forward + " " + Game.PM.CurrentClipSize + " " + Game.PM.Reloading);
		o.WriteLine(Game.Do("click ThirdPersonController FireWeaponButton"));
		o.WriteLine(p.position + " " + p.eulerAngles + " " + p.forward + " " + Game.PM.CurrentClipSize + " " + Game.PM.Reloading);
		o.WriteLine(Game.Do("wait 0.1"));
		o.WriteLine(p.position + " " + p.eulerAngles + " " + p.forward + " " + Game.PM.CurrentClipSize + " " + gm.Money);
	}
}
