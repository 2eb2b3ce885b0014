/*
 * Exception type with only an empty and a message constructor, both passing to System.Exception.
 */
using System;



namespace Quest.Analytics.Utils
{

    public class QuestException : System.Exception
    {

        public QuestException() : base() { }

        public QuestException(string Message) : base(Message)
        {

        }

    }

}
