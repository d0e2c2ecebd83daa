// Stand-in for the Facebook SDK: the scripts only name its namespace in a using line.
namespace Facebook.Unity { }
