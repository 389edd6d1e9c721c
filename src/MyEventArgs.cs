/*
 * Event payload of an integer id and a message. Both are set once in the constructor through
 * private setters.
 */
using System;
using UnityEngine;

public class MyEventArgs : EventArgs
{
    private string message;
    private int id;

    public MyEventArgs(int _id, string _message)
    {
        this.Id = _id;
        this.Message = _message;
    }

    public string Message
    {
        get
        {
            return this.message;
        }
        private set
        {
            this.message = value;
        }
    }

    public int Id
    {
        get
        {
            return this.id;
        }
        private set
        {
            this.id = value;
        }
    }
}
