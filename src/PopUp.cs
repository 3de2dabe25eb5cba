/*
 * Plain data record for a named popup, serialized through Newtonsoft.Json with every property
 * marked JsonProperty.
 */
using Newtonsoft.Json;

public class PopUp
{
    public PopUp() { }
    public PopUp(string name, bool PopUpComplete, bool PopUpActivate, int GamePlayed)
    {
        Name = name;
        this.PopUpComplete = PopUpComplete;
        this.PopUpActivate = PopUpActivate;
        this.GamePlayed = GamePlayed;
    }
    /// <summary>
    /// This level-based constructor fixes GamePlayed at 10000 and leaves PopUpActivate false.
    /// </summary>
    public PopUp(string name, bool PopUpComplete, int LevelActivated)
    {
        Name = name;
        this.PopUpComplete = PopUpComplete;
        this.LevelActivated = LevelActivated;
        this.GamePlayed = 10000;
    }

    [JsonProperty]
    public string Name { get; set; }
    [JsonProperty]
    public bool PopUpComplete { get; set; }
    [JsonProperty]
    public bool PopUpActivate { get; set; }
    [JsonProperty]
    public int GamePlayed { get; set; }
    [JsonProperty]
    public int LevelActivated { get; set; }
    [JsonProperty]
    public int lastGame { get; set; }
}
