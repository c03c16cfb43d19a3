/// <summary>
/// The channels of Audio. Sound effects play on the default channel 0, music on channel 1.
/// </summary>
public enum AudioChannels
{
	/// <summary>
	/// The explicit values are the channel numbers, so keep them when reordering.
	/// </summary>
	CHANNEL_OPPONENT = 0,
	CHANNEL_MUSIC = 1,
	CHANNEL_AMBIENCE = 2
}
