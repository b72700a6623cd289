public class MissionDef
{
}
