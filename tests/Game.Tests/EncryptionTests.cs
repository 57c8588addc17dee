using Xunit;

public class EncryptionTests
{
	// A push's hash is checked this way before anything is granted.
	[Fact]
	public void RightHashPassesAndWrongHashFails()
	{
		string hash = Net_Encryption.getMD5Hash("500");
		Assert.True(Net_Encryption.verifyMd5Hash("500", hash.ToUpper()));
		Assert.False(Net_Encryption.verifyMd5Hash("5000", hash));
	}
}
