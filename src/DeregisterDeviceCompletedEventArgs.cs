using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1040.0")]
public delegate void DeRegisterDeviceCompletedEventHandler(object sender, DeRegisterDeviceCompletedEventArgs e);
