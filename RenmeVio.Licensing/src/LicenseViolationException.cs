/*
 * Exception for an invalid license; every constructor starts its message with the fixed "License
 * file is not valid" text.
 */
using System;
namespace RenmeVio.Licensing
{

  using System;

  public class LicenseViolationException : Exception
  {
    public LicenseViolationException ()
      : base("License file is not valid")
    {}
    public LicenseViolationException (string message)
      : base("License file is not valid: " + message) 
    {}
    public LicenseViolationException(Exception inner)
      : base("License file is not valid", inner)
    {}
  }
}
