/*
 * Settings bound from the "Jwt" configuration section by CreateToken; JWT_EXPIRE_MINUTES is kept
 * as a string and parsed as an integer there.
 */
namespace WelveNo.Jwt
{
    public class Jwt
    {
        public string JWT_SECRET_KEY { get; set; }
        public string  JWT_AUDIENCE_TOKEN { get; set; }
        public string  JWT_ISSUER_TOKEN{ get; set; }
        public string  JWT_EXPIRE_MINUTES{ get; set; }
        public string JWT_SECR { get; set; }

    }


}
