/*
 * An exception with an empty message that carries a protocol number and a ClientErrorMessage
 * detail code; the code is stored as an int and cast back when DETAIL_CODE is read.
 */
using System;

public class BmErrorException : ApplicationException
{
    private int detail_code;
    private int protocol;

    public BmErrorException(int protocol, ClientErrorMessage detail_code) : base(string.Empty)
    {
        this.protocol = protocol;
        this.detail_code = (int)detail_code;
    }

    public ClientErrorMessage DETAIL_CODE
    {
        get { return (ClientErrorMessage)detail_code; }
    }

    public int PROTOCOL
    {
        get { return protocol; }
    }
}
