/// <summary>
/// Integer constants for skills. The TYPE_ group runs from 0 to 6, and TYPE_NUM is 7, the size of
/// that group. The skill ids form one shared range in blocks of ten: ATT_ from 0 to 9, DEF_ from 10
/// to 19, ASS_ from 20 to 29 and SPE_ from 30 to 39, then SPE_BLOCK at 40 and AY_ from 41 to 45.
/// SKILL_COUNT and SPE_BLOCK both hold 40, the number of ids below SPE_BLOCK. No two skill ids are
/// equal, so one int names a skill across all these groups.
/// </summary>
class SKDefSkill
{
	//释放技能时机
	public const int TYPE_START = 0;
	public const int TYPE_DEFENCE_BEFORE = 1;
	public const int TYPE_ACTION_BEFORE = 2;
	public const int TYPE_ATTACK = 3;
	public const int TYPE_DEFENCE = 4;
	public const int TYPE_ATTACK_PLUS = 5;
    public const int TYPE_OTHER = 6;
    public const int TYPE_NUM = 7;

    //技能数
    public const int SKILL_COUNT = 40;

	//攻击技能
    public const int ATT_HQS = 0;
    public const int ATT_PLZ = 1;
    public const int ATT_SDS = 2;
    public const int ATT_FRS = 3;
    public const int ATT_WSFT = 4;
    public const int ATT_QKYJ = 5;
    public const int ATT_LFS = 6;
    public const int ATT_XYS = 7;
    public const int ATT_XMS = 8;
	public const int ATT_YXHY = 9;

	//防御技能
    public const int DEF_GLHT = 10;
    public const int DEF_JZZ = 11;
    public const int DEF_PX = 12;
    public const int DEF_JJJ = 13;
    public const int DEF_FJ = 14;
	public const int DEF_XZS = 15;
	public const int DEF_CYS = 16;
	public const int DEF_BGD = 17;
	public const int DEF_HCS = 18;

	public const int DEF_CYD = 19;

	//辅助技能
    public const int ASS_FSS = 20;
	public const int ASS_JXS = 21;
	public const int ASS_QXJZ = 22;
    public const int ASS_LSS = 23;
    public const int ASS_LYS = 24;
    public const int ASS_SMS = 25;
	public const int ASS_GW = 26;
	public const int ASS_SDS = 27;
	public const int ASS_XZKB = 28;
    public const int ASS_NP = 29;

	//特殊技能
    public const int SPE_ZZZS = 30; //组舟之上
    public const int SPE_WLHD = 31;
    public const int SPE_QQZ = 32;
	public const int SPE_JIU = 33;
	public const int SPE_GDS = 34;
	public const int SPE_XR = 35;
	public const int SPE_FZS = 36;
    public const int SPE_WDS = 37;
	public const int SPE_BZ = 38;
	public const int SPE_SXZ = 39;
	public const int SPE_BLOCK = 40;

	public const int AY_METAL = 41;
	public const int AY_WOOD = 42;
	public const int AY_WATER = 43;
	public const int AY_FIRE = 44;
	public const int AY_EARTH = 45;
}
