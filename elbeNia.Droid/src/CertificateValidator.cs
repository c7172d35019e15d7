/*
 * Pins HTTPS server certificates for the process. After SetUp, connections validated through
 * ServicePointManager use TLS 1.2 and are accepted only when the server certificate's public key
 * string appears in supportedKeys.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace elbeNia.Droid
{
	public static class CertificateValidator
	{
		public static void SetUp()
		{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
		}

		static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// The chain and sslPolicyErrors are not consulted. A null certificate gives a null
			// key, which Contains reports as absent, so the connection is refused.
			return supportedKeys.Contains(certificate?.GetPublicKeyString());
		}

		/// <summary>
		/// Entries are compared with GetPublicKeyString output by exact string equality.
		/// </summary>
		static List<string> supportedKeys = new List<string>
		{
			"3082010A0282010100BD1E921808B20E5AB7BC6D81143E7A7898E9581F5E443BBD9023F40530512152EFE631CC9AAB23BEA6DEF88977ADD463AD5482EE66407657F95646BFFAF1C0A1E13F0972593ECE702EA39986134838641B92751D21309C7006328A2E94E78FF2CA06E9DF9BF18344A141CA3E707B7BA536B0F3F9569FE7B0316DE8973AA0E7CAFF87D5F88E64B1C8920F1339DA4260EEEACBABE60A0C0C38FB7ECEBB68EECD0A26D0EB6372109D4282FAB4A48D31310843C67AEE872E284A99BC90AA2340E63151197C47768EEF4535E1D9AEEB5C41DBE2475B2E8DE29712FE42903A32FB8346C7DEB9153DF71E84C617BE324A397F2E4EA93D0FE29D62A1D0D4CF40C968F03F0203010001", //Public key string of the server certificate
			"StereoKEY"
		};
	}
}
