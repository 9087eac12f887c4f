namespace LorleVex
{
    /// <summary>
    /// The signed-in user, as LoginForm finds it in VTbUzivatele.
    /// </summary>
    public class UserObject
    {
        public int Id;
        public string UserName;
    }
}
