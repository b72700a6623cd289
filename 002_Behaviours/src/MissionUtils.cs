public static class MissionUtils
{
}
