/// <summary>
/// Battle kinds for battle requests, from TEST at 0 through EXPEDITION at 13.
/// </summary>
public enum NetActionBattle
{
	TEST,
	FRIEND,
	MINE_ROB,
	MISSION,
	ARENA,
	ARENA_REVENGE,
	TRAINING,
	PURGATORY,
	PURGATORY_BATTLE_AUTO,
	REPLAY,
	OPEN,
	ELITE,
	TREASURE_CLIP_ROB,
	EXPEDITION,
};
