#include "Recognition.h"

namespace Decked {

JsonReader::JsonReader(const string& text)
    : mNode(nlohmann::json::parse(text, nullptr, false)), mValid(!mNode.is_discarded()) {}

JsonReader JsonReader::get(const char* key) const {
  if (mNode.is_object() && mNode.contains(key)) return JsonReader(mNode.at(key));
  return JsonReader(nlohmann::json());
}

int JsonReader::size() const {
  return (mNode.is_array() || mNode.is_object()) ? (int)mNode.size() : 0;
}

JsonReader JsonReader::at(int i) const {
  if (mNode.is_array() && i >= 0 && i < (int)mNode.size()) return JsonReader(mNode.at(i));
  return JsonReader(nlohmann::json());
}

string JsonReader::str(const char* key, const string& def) const {
  JsonReader v = get(key);
  if (v.mNode.is_string()) return v.mNode.get<string>();
  if (v.mNode.is_number_integer()) return std::to_string(v.mNode.get<long long>());
  return def;
}

int JsonReader::integer(const char* key, int def) const {
  JsonReader v = get(key);
  if (v.mNode.is_number()) return v.mNode.get<int>();
  if (v.mNode.is_string()) {
    try { return std::stoi(v.mNode.get<string>()); } catch (...) {}
  }
  return def;
}

vector<string> JsonReader::keys() const {
  vector<string> out;
  if (mNode.is_object())
    for (auto it = mNode.begin(); it != mNode.end(); ++it) out.push_back(it.key());
  return out;
}

}
