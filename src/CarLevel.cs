public enum CarLevel
{
}
