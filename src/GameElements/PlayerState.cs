/*
 * Three states a player can be in: inGame, answering, outGame.
 */
namespace BlindShark.GameElements
{
	public enum PlayerState
	{
		inGame,
		answering,
		outGame
	}
}
