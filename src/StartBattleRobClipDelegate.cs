/// <summary>
/// Starts a clip-rob battle from a clip id, an NPC flag, a seed and op_uid.
/// </summary>
public delegate void StartBattleRobClipDelegate( int clip_id , bool is_npc , long seed , long op_uid );
