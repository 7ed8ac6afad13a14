using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void Level_start_shows_the_stored_level_and_its_countdown()
    {
        Scene(1, () => PlayerPrefs.SetString("Level", "3"));
        Assert.True(Shown("Levels/Level3"));
        Assert.False(Shown("Levels/Level1"));
        Assert.Equal(new Vector3(200, 0, 0).ToString(), GameObject.Find("Player").transform.position.ToString());
        Assert.Equal("01:49", Text("UI/Time"));
    }
}
