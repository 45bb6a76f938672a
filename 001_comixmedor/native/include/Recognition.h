// Card recognition and the core's JSON reader.
#pragma once
#include "Common.h"
#ifndef SWIG
#include <nlohmann/json.hpp>
#endif

namespace Decked {

class MatchResult {
};

class ImageAnalyzerResult {
};

// Reads a JSON document for the core's own parsers; a missing key or a value of another type
// reads as the default given.
class JsonReader {
#ifndef SWIG
public:
  explicit JsonReader(const string& text);
  bool isValid() const { return mValid; }
  JsonReader get(const char* key) const;
  int size() const;
  JsonReader at(int i) const;
  string str(const char* key, const string& def = "") const;
  int integer(const char* key, int def = 0) const;
  vector<string> keys() const;
private:
  explicit JsonReader(const nlohmann::json& node) : mNode(node), mValid(true) {}
  nlohmann::json mNode;
  bool mValid;
#endif
};

}
