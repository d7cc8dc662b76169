/*
 * Generic wrapper that carries a single value of any type in its msg property.
 */
namespace WelveNo.Utils
{
    public class ResponseString<T>
    {
        public T msg { get; set; }

        public ResponseString(T msg)
        {
            this.msg = msg;
        }
    }
}
