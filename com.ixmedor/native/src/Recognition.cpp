#include "Recognition.h"
#include "Api.h"

#include <algorithm>
#include <chrono>
#include <cmath>
#include <sstream>

namespace Decked {

MatchResult::MatchResult() : mvid(0), score(0) {}

ImageAnalyzerResult::ImageAnalyzerResult() : elapsedMs(0) {}
int ImageAnalyzerResult::matchCount() const { return (int)mMatches.size(); }
MatchResult ImageAnalyzerResult::getMatch(int i) const { return i >= 0 && i < (int)mMatches.size() ? mMatches[i] : MatchResult(); }

namespace {
// Zero mean and unit length, so that the dot product of two images is their correlation.
vector<double> normalise(vector<double> img) {
  double mean = 0, len = 0;
  for (double v : img) mean += v;
  mean /= img.empty() ? 1 : img.size();
  for (double& v : img) {
    v -= mean;
    len += v * v;
  }
  len = std::sqrt(len);
  for (double& v : img) v = len > 0 ? v / len : 0;
  return img;
}

// The crop (3 bytes a pixel, rows packed) in grey, averaged down to w x h.
vector<double> shrink(const unsigned char* rgb, int width, int height, int w, int h) {
  vector<double> out((size_t)w * h, 0), count((size_t)w * h, 0);
  for (int y = 0; y < height; ++y)
    for (int x = 0; x < width; ++x) {
      const unsigned char* p = rgb + ((size_t)y * width + x) * 3;
      size_t cell = (size_t)(y * h / height) * w + (x * w / width);
      out[cell] += (p[0] + p[1] + p[2]) / 3.0;
      count[cell] += 1;
    }
  for (size_t i = 0; i < out.size(); ++i) out[i] /= count[i] > 0 ? count[i] : 1;
  return out;
}
}

ImageAnalyzer::ImageAnalyzer() {}

bool ImageAnalyzer::loadModel(const char* path) {
  std::istringstream in(readFile(path));
  string magic;
  int version = 0;
  Model m;
  if (!(in >> magic >> version >> m.width >> m.height) || magic != "orb" || m.width <= 0 || m.height <= 0) return false;
  int mvid;
  string hex;
  while (in >> mvid >> hex) {
    if (hex.size() != (size_t)m.width * m.height * 2) return false;
    vector<double> img(hex.size() / 2);
    for (size_t i = 0; i < img.size(); ++i) img[i] = std::stoi(hex.substr(i * 2, 2), nullptr, 16);
    m.refs.emplace_back(mvid, normalise(img));
  }
  std::lock_guard<std::mutex> lock(mMutex);
  mModels[path ? path : ""] = std::move(m);
  return true;
}

bool ImageAnalyzer::unloadModel(const char* path) {
  std::lock_guard<std::mutex> lock(mMutex);
  return mModels.erase(path ? path : "") > 0;
}

void ImageAnalyzer::unloadAll() {
  std::lock_guard<std::mutex> lock(mMutex);
  mModels.clear();
}

// Each reference image scores 100 times its squared correlation with the crop (0 when they are
// unlike); the ten best come back, best first.
ImageAnalyzerResult ImageAnalyzer::analyze(const unsigned char* loadmem_bytes, int width, int height) {
  auto start = std::chrono::steady_clock::now();
  ImageAnalyzerResult res;
  std::lock_guard<std::mutex> lock(mMutex);
  for (const auto& kv : mModels) {
    const Model& m = kv.second;
    vector<double> crop = normalise(shrink(loadmem_bytes, width, height, m.width, m.height));
    for (const auto& ref : m.refs) {
      double r = 0;
      for (size_t i = 0; i < crop.size(); ++i) r += crop[i] * ref.second[i];
      MatchResult match;
      match.mvid = ref.first;
      match.score = r > 0 ? 100 * r * r : 0;
      res.mMatches.push_back(match);
    }
  }
  std::sort(res.mMatches.begin(), res.mMatches.end(), [](const MatchResult& a, const MatchResult& b) { return a.score > b.score; });
  if (res.mMatches.size() > 10) res.mMatches.resize(10);
  res.elapsedMs = (int)std::chrono::duration_cast<std::chrono::milliseconds>(std::chrono::steady_clock::now() - start).count();
  return res;
}

}
