using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void Start_shows_the_main_menu()
    {
        Scene(0);
        Assert.True(Shown("UI/MainMenu"));
        Assert.False(Shown("UI/StartLoading"));
    }
}
