// Card recognition and the core's JSON reader.
#pragma once
#include "Common.h"
#ifndef SWIG
#include <nlohmann/json.hpp>
#endif

namespace Decked {

// A card that a crop may show, with its score from 0 (nothing alike) to 100 (the same image).
class MatchResult {
public:
  int mvid;
  double score;
  MatchResult();
};

// The matches of one crop, best first, and how long the analysis took.
class ImageAnalyzerResult {
public:
  int matchCount() const;
  MatchResult getMatch(int i) const;
  int elapsedMs;
  ImageAnalyzerResult();
#ifndef SWIG
  vector<MatchResult> mMatches;
#endif
};

// Recognises cards in camera crops against the recognition models ("orbs") loaded by path.
// An orb is a text file: a line "orb 1 <width> <height>", then a line "<mvid> <hex>" per card,
// the hex being its reference image, width x height grey bytes, row by row.
class ImageAnalyzer {
public:
  ImageAnalyzer();
  bool loadModel(const char* path);
  bool unloadModel(const char* path);
  void unloadAll();
  ImageAnalyzerResult analyze(const unsigned char* loadmem_bytes, int width, int height);
#ifndef SWIG
private:
  struct Model {
    int width = 0, height = 0;
    vector<std::pair<int, vector<double>>> refs;  // mvid, normalised reference image
  };
  map<string, Model> mModels;
  std::mutex mMutex;
#endif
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
