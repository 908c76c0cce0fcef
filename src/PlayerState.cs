// Animator state names of the player; the names must match the states exactly.
public enum PlayerState
{
	Idel,
	Hit
}
