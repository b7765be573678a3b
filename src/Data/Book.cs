/*
 * A book record that exposes author, title and URL through read-only properties and is compared
 * and hashed by value. Equality and ordering both look at the three strings in the order author,
 * title, URL, using ordinal comparison, so two books with the same strings are equal, sort
 * together and share a hash code.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace App.Data
{
  [Serializable]
  public sealed class Book : IEquatable<Book>, IComparable<Book>, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable, IComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string AuthorName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string BookTitle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string BookUrl;

    public string Author
    {
      get
      {
        return this.AuthorName;
      }
    }

    public string Title
    {
      get
      {
        return this.BookTitle;
      }
    }

    public string Url
    {
      get
      {
        return this.BookUrl;
      }
    }

    public Book(string author, string title, string url)
    {
      this.AuthorName = author;
      this.BookTitle = title;
      this.BookUrl = url;
    }

    /// <summary>
    /// Compares the author first, then the title, then the URL, and returns the first non-zero
    /// ordinal result. For example, authors "A" and "B" give a negative value whatever the titles
    /// are, while equal authors fall through to the titles. A null argument gives 1.
    /// </summary>
    public int CompareTo(Book obj)
    {
      if (this == null)
        return obj == null ? 0 : -1;
      if (obj == null)
        return 1;
      int num1 = string.CompareOrdinal(this.AuthorName, obj.AuthorName);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      int num2 = string.CompareOrdinal(this.BookTitle, obj.BookTitle);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      return string.CompareOrdinal(this.BookUrl, obj.BookUrl);
    }

    public int CompareTo(object obj)
    {
      // The cast throws for any argument that is not a Book; a null argument casts to null and
      // yields 1.
      return this.CompareTo((Book) obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Book other = (Book) obj;
      if (this == null)
        return other == null ? 0 : -1;
      if (other == null)
        return 1;
      int num1 = string.CompareOrdinal(this.AuthorName, other.AuthorName);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      int num2 = string.CompareOrdinal(this.BookTitle, other.BookTitle);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      return string.CompareOrdinal(this.BookUrl, other.BookUrl);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      // Each step adds a fixed constant, the field's hash (0 for null) and shifted copies of the
      // running value. The URL goes in first, so with num at 0 the first step gives the constant
      // plus the URL's hash.
      num = -1640531527 + (this.BookUrl != null ? this.BookUrl.GetHashCode() : 0) + ((num << 6) + (num >> 2));
      num = -1640531527 + (this.BookTitle != null ? this.BookTitle.GetHashCode() : 0) + ((num << 6) + (num >> 2));
      num = -1640531527 + (this.AuthorName != null ? this.AuthorName.GetHashCode() : 0) + ((num << 6) + (num >> 2));
      return num;
    }

    public override sealed int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      Book book = obj as Book;
      if (book == null)
        return false;
      // Ordinal string equality matches the ordinal comparison and the field-by-field hash, so
      // equal books always hash alike.
      return string.Equals(this.AuthorName, book.AuthorName) && string.Equals(this.BookTitle, book.BookTitle) && string.Equals(this.BookUrl, book.BookUrl);
    }

    public bool Equals(Book obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      return string.Equals(this.AuthorName, obj.AuthorName) && string.Equals(this.BookTitle, obj.BookTitle) && string.Equals(this.BookUrl, obj.BookUrl);
    }

    public override sealed bool Equals(object obj)
    {
      Book book = obj as Book;
      if (book != null)
        return this.Equals(book);
      return false;
    }
  }
}
