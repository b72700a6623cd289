public class RelicEquipSlot
{
}
