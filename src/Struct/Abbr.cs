/*
 * Describes an address-book entry for Regist_Abbr: a name plus destinations grouped by e-mail,
 * FTP, SMB, fax and other entry numbers. Each list struct pairs an array with an ArraySize count.
 * Most lists also hold an IntPtr marked XmlIgnore, which never reaches the SOAP XML. The reply
 * returns the assigned AbbrNo together with an AbbrParaInf structure of the same entry type.
 */
using System;
using System.Xml.Serialization;

namespace DRADEVIO.OpenApiSDKv3.Outer.Struct
{
    //----------------------------------------------------------------
    // <summary>アドレス帳登録の構造体</summary>
    //----------------------------------------------------------------
    public struct cTo
    {
        public string Address;
    }

    public struct cToList
    {
        public cTo[] To;
        [XmlIgnore] public IntPtr ToPtr;
        /// <summary>
        /// ArraySize is serialized as its own element and is not derived from the array length, so
        /// it is sent exactly as set.
        /// </summary>
        public int ArraySize;
    }

    public struct cEmailMode
    {
        public cToList ToList;
    }

    public struct cFtpServerMode
    {
        public string HostName;
        public string Path;
    }

    public struct cFtpServerModeList
    {
        public cFtpServerMode[] FtpServerMode;
        [XmlIgnore] public IntPtr FtpServerModePtr;
        public int ArraySize;
    }

    public struct cSmbMode
    {
        public string HostName;
        public string Path;
    }

    public struct cSmbModeList
    {
        public cSmbMode[] SmbMode;
        [XmlIgnore] public IntPtr SmbModePtr;
        public int ArraySize;
    }

    public struct cPhoneNumber
    {
        public string Number;
    }

    public struct cPhoneNumberList
    {
        public cPhoneNumber[] PhoneNumber;
        [XmlIgnore] public IntPtr PhoneNumberPtr;
        public int ArraySize;
    }

    public struct cFaxMode
    {
        public cPhoneNumberList PhoneNumberList;
    }

    public struct cAbbrNoList
    {
        /// <summary>
        /// Unlike the other lists, this one has no pointer field.
        /// </summary>
        public int[] AbbrNo;
        public int ArraySize;
    }

    public struct cMultiAddressInfo
    {
        public cEmailMode EmailMode;
        public cFtpServerModeList FtpServerModeList;
        public cSmbModeList SmbModeList;
        public cFaxMode FaxMode;
        public cAbbrNoList AbbrNoList;
    }

    public struct cSendConfiguration
    {
        public cMultiAddressInfo MultiAddressInfo;
    }

    public struct cAbbr
    {
        public string Name;
        public cSendConfiguration SendConfiguration;
    }

    public struct cRegistAbbrIPData
    {
        public cAbbr Abbr;
    }

    public struct cRegistAbbrOPData
    {
        /// <summary>
        /// For Call to decode the reply, its child must be named cRegistAbbrOPData.
        /// </summary>
        public int AbbrNo;
        public cAbbr AbbrParaInf;
    }
}
