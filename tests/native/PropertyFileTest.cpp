// The property-file functions take native maps that the C# side cannot build, so they are tested
// here, through the core's own library.
#include "Api.h"

#include <cstdio>

int main() {
  std::map<std::string, std::string> data{{"version", "209"}, {"path", "C:\\dbdir\\x"}, {"notes", "two\nlines"}};
  std::string text;
  Decked::serializePropertyFile(data, text);

  std::map<std::string, std::string> back;
  bool ok = Decked::deserializePropertyFile("# comment\n\n" + text, back);
  int failed = 0;
  if (!ok || back != data) { std::puts("round trip lost entries"); ++failed; }

  std::map<std::string, std::string> bad;
  if (Decked::deserializePropertyFile("version=1\nno separator\n", bad)) { std::puts("a line with no '=' was accepted"); ++failed; }

  std::printf("%d passed, %d failed\n", 2 - failed, failed);
  return failed;
}
