public class ArenaTowerSetupDetail
{
}
