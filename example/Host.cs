// Plays the host: loads the plugin, runs a stage on the server with N shrines.
#:project ../src/ClampMountainShrine.csproj
using RoR2;

new ClampMountainShrine.ClampMountainShrine().Awake();
UnityEngine.Networking.NetworkServer.active = true;
new Stage().Start();
var boss = new BossGroup();
var shrines = Enumerable.Range(0, int.Parse(args[0])).Select(i => new ShrineBossBehavior()).ToList();
shrines.ForEach(s => s.FixedUpdate());
foreach (var shrine in shrines.Where(s => s.purchaseInteraction.available))
{
    shrine.AddShrineStack(new Interactor());
    boss.bonusRewardCount++;
    shrines.ForEach(s => s.FixedUpdate());
}
boss.DropRewards();
Console.WriteLine($"{boss.bonusRewardCount} shrines used, {boss.droppedCount} rewards dropped");
