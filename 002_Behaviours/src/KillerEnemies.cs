public class KillerEnemies
{
}
