using UnityEngine;
using Xunit;
using static TestGame;

public class StartTests
{
    [Fact]
    public void ResourcesSpendAllOrNothing()
    {
        var resources = new PlayerResources();
        resources.Add(ResourceType.MINERAL, 30);
        int spent = 0;
        resources.onSpent += (type, count) => spent += count;

        Assert.False(resources.TryToSpend(ResourceType.MINERAL, 31));
        Assert.Equal(30, resources.Count(ResourceType.MINERAL));
        Assert.True(resources.TryToSpend(ResourceType.MINERAL, 30));
        Assert.Equal(0, resources.Count(ResourceType.MINERAL));
        Assert.Equal(30, spent);
    }

    [Fact]
    public void StartBuildsTheMainSceneWithTheMenuShown()
    {
        Start();

        Assert.NotNull(Game.Instance);
        Assert.NotNull(UIController.Instance);
        Assert.True(UIController.Instance.mainMenuScreen.isActiveAndEnabled);
        Assert.Equal("PLAY", Text(MENU + "titlePanel/Play/label"));
        Assert.False(Shown(MAP));
        Assert.False(Shown(HUD));
    }
}
