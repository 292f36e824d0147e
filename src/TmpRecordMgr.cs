/// <summary>
/// What a role change leaves for the rest of the level.
/// </summary>
public class TmpRecordMgr
{
	public int OldRoleId;
	public float OldHp;
	public int ChangeRoleId;
}
