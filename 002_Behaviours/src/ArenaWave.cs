public class ArenaWave
{
}
