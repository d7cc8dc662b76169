/*
 * Stores a plate string with a statu flag and a creation time that the constructor sets from the
 * local clock.
 */
using System;


namespace WelveNo.model
{
    public class Placa
    {

        public Guid id { get; set; }
        

        public string placa { get; set; }

        public bool statu { get; set; }


        public DateTime DateCreation { get; set; }

        public Placa()
        {
            DateCreation = DateTime.Now;
        }
    }
}
