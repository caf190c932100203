/// <summary>
/// The locker room's panel; it reaches the locker room's logic.
/// </summary>
public class LockerRoomPanel : GuiSingleton<LockerRoomPanel>
{
    public LockerRoomLogic _LockerLogic;
}
